/*
 * Shows one social player's avatar, name and highscore on a friend marker and plays its particles.
 */
using UnityEngine;

using ElneRex;
using FFSocial = ElneRex.FFSocial;

public class cFriendScore : MonoBehaviour
{
    public GameObject m_PictureObject;
    public TextMesh m_NameText;
    public ParticleSystem m_Particles;
   
    public void Show(FFSocial.cSocialPlayer Player)
    {
        // set picture
        Material FBAvatarMaterial = m_PictureObject.GetComponent<MeshRenderer>().materials[1];
        Texture2D FBAvatarTexture = FBAvatarMaterial.mainTexture as Texture2D;
        // GetAvatar takes the texture by ref and may hand back a different one, so the result is
        // set on the second material afterwards.
        Player.GetAvatar(FFSocial.eSocialType.SOCIAL_NATIVE, ref FBAvatarTexture);
        FBAvatarMaterial.SetTexture("_MainTex", FBAvatarTexture);

        // set name
        m_NameText.text = Player.GetFullName(FFSocial.eSocialType.SOCIAL_NATIVE) + ": " + Player.GetHighscore("Main");

        // play effect
        m_Particles.Play();
    }
}
