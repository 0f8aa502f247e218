/*
 * Keeps pools of pre-built game objects, plus helpers for searching and layering object
 * hierarchies. Awake builds m_ObjectCopies inactive copies of each pooled type and one instance of
 * each individual type. An object counts as free while it is inactive, so GetFreeObject hands out
 * the first inactive copy and activates it, and DoneWithObject returns it just by deactivating it.
 * Other scripts reach the pools through the static instance set in Awake.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class cObjectManager : MonoBehaviour
{
    public enum eObjectTypes
    {
        OBJECT_TYPE_MINE_CART_EMPTY,
        OBJECT_TYPE_MINE_CART_GOLD,
        OBJECT_TYPE_MINE_CART_MAN,
        OBJECT_TYPE_FIRE_BALL,
        OBJECT_TYPE_ARROW,
        OBJECT_TYPE_DEATH_BEAM,
        OBJECT_TYPE_POTOGOLD,

        OBJECT_TYPE_COUNT
    }

    public enum eIndividualObjectTypes
    {
        INDIVIDUAL_OBJECT_TYPE_GATCHA,
        INDIVIDUAL_OBJECT_TYPE_GIFT,

        INDIVIDUAL_OBJECT_TYPE_COUNT
    }

    /// <summary>
    /// Indexed by eObjectTypes value, so the template order must match the enum and hold at least
    /// OBJECT_TYPE_COUNT entries.
    /// </summary>
    public GameObject[] m_ObjectTemplates;
    public GameObject[] m_IndividualObjectTemplates;
    public GameObject m_CoinCollectEffectTemplate;
    public Material[] m_GroundMaterials;
    public Material[] m_AlternateGroundMaterials;

    /// <summary>
    /// Must not change after Awake, since the pool array is sized from it then and every loop reads
    /// it again.
    /// </summary>
    public int m_ObjectCopies = 10;
    public List<string> m_GroundMeshNames = new List<string>();

    /// <summary>
    /// The first index is the object type and the second is the copy number.
    /// </summary>
    private GameObject[,] m_Objects;
    private GameObject[] m_IndividualObjects;

    // create the instance of the object
    private static cObjectManager ms_Instance = null;
    public static cObjectManager GetInstance() { return ms_Instance; }

    void Awake()
    {
        ms_Instance = this;

        m_Objects = new GameObject[(int)eObjectTypes.OBJECT_TYPE_COUNT, m_ObjectCopies];
        m_IndividualObjects = new GameObject[(int)eIndividualObjectTypes.INDIVIDUAL_OBJECT_TYPE_COUNT];
        for (int j = 0; j < (int)eObjectTypes.OBJECT_TYPE_COUNT; j++)
        {
            for (int i = 0; i < m_ObjectCopies; i++)
            {
                m_Objects[j, i] = Instantiate(m_ObjectTemplates[j]);
                m_Objects[j, i].SetActive(false);
            }
        }

        for (int i = 0; i < (int)eIndividualObjectTypes.INDIVIDUAL_OBJECT_TYPE_COUNT; i++)
        {
            m_IndividualObjects[i] = Instantiate(m_IndividualObjectTemplates[i]);
            m_IndividualObjects[i].SetActive(false);
        }
    }

    // Called when the game is closing, to tidy up
    void OnDestroy()
    {
        ms_Instance = null;
    }

    public void Reset()
    {
        for (int j = 0; j < (int)eObjectTypes.OBJECT_TYPE_COUNT; j++)
        {
            for (int i = 0; i < m_ObjectCopies; i++)
            {
                // Deactivates every pooled copy, including ones in use; the copies stay under
                // whatever parent they last had.
                DoneWithObject(m_Objects[j, i]);
            }
        }
    }

    /// <summary>
    /// Returns null when the type is out of range, Awake has not run, or every copy of the type is
    /// active.
    /// </summary>
    public GameObject GetFreeObject(cObjectManager.eObjectTypes ObjectType, GameObject Parent)
    {
        if ((int)ObjectType < (int)cObjectManager.eObjectTypes.OBJECT_TYPE_COUNT && m_Objects != null)
        {
            for (int i = 0; i < m_ObjectCopies; i++)
            {
                GameObject Object = m_Objects[(int)ObjectType, i];
                if (!Object.activeSelf)
                {
                    if (Parent != null)
                    {
                        // set it's parent
                        Object.transform.SetParent(Parent.transform, true);
                        // The reparent keeps the world position, then the local position is zeroed
                        // so the object sits at the parent's origin.
                        Object.transform.localPosition = Vector3.zero;
                    }

                    Object.SetActive(true);

                    return Object;
                }
            }
        }

        // couldn't find free object
        return null;
    }

    public void DoneWithObject(GameObject DoneObject)
    {
        DoneObject.SetActive(false);
    }

    /// <summary>
    /// Individual objects are not tracked as in use; every call returns the same single instance,
    /// which stays inactive until the caller activates it.
    /// </summary>
    public GameObject GetIndividualObject(eIndividualObjectTypes ObjectType)
    {
        if ((int)ObjectType < (int)cObjectManager.eIndividualObjectTypes.INDIVIDUAL_OBJECT_TYPE_COUNT && m_IndividualObjects != null)
        {
            return m_IndividualObjects[(int)ObjectType];
        }

        // couldn't find free object
        return null;
    }

    public int GetGroundMaterialIndex(String Name)
    {
        // Returns the first name that contains the given text rather than an exact match; e.g.
        // with names ground_a and ground_b, d matches index 0 and b matches 1, and no match gives
        // -1.
        for (int i = 0; i < m_GroundMeshNames.Count; i++)
        {
            if (m_GroundMeshNames[i].Contains(Name))
            {
                return i;
            }
        }

        return -1;
    }

    // these functions are here because we dont have a generic object class and we've already tried the interface route
    public static void SetObjectsLayer(GameObject gameObject, String Layer)
    {
        // Applies the named layer to the object and, depth first, to every descendant.
        gameObject.layer = LayerMask.NameToLayer(Layer);

        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            SetObjectsLayer(gameObject.transform.GetChild(i).gameObject, Layer);
        }
    }

    public static GameObject GetChildObject(GameObject gameObject, String childName)
    {
        // Searches depth first, finishing each child's subtree before the next sibling, and never
        // tests the starting object itself; returns null when nothing matches.
        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            GameObject child = gameObject.transform.GetChild(i).gameObject;
            if (child.name == childName)
            {
                return child;
            }

            GameObject grandChild = GetChildObject(child, childName);
            if (grandChild != null)
            {
                return grandChild;
            }
        }

        return null;
    }
}
