/*
 * Holds an inspector-assigned list of materials and exposes the most recently awakened instance
 * through a static accessor, which is set in Awake and cleared in OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;

public class cMaterialManager : MonoBehaviour 
{
	public List<Material> m_Materials;
	public enum eMaterials
	{
		GROUND_DEFAULT,
		GROUND_GRASS
	}

    //////// SINGLETON

    private static cMaterialManager ms_Instance = null;

    public static cMaterialManager GetInstance()
    {
        return ms_Instance;
    }

    void Awake()
    {
        ms_Instance = this;
    }

    void OnDestroy()
    {
        ms_Instance = null;
    }
}
