/*
 * Each time the effect is enabled, tints its particle material with the current player's primary
 * colour and its first child's with the secondary colour.
 */
using UnityEngine;

public class cPlayerDeathExplodeEffect : MonoBehaviour 
{
	void OnEnable()
	{
		cPlayer Player = cPlayerController.GetInstance().GetPlayer();

		Material MainMaterial = GetComponent<ParticleSystemRenderer>().material;
		Material SecondaryMaterial = transform.GetChild(0).GetComponent<ParticleSystemRenderer>().material;

		MainMaterial.SetColor("_MainColor", Player.m_PrimaryColor);
		SecondaryMaterial.SetColor("_MainColor", Player.m_SecondaryColor);
	}
}
