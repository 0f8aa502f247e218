/*
 * Switches an object's materials, and recursively those of its children, between their own shaders
 * and a greyscale shader. Awake records each material's original shader by index and attaches this
 * component to any direct child that lacks it, so the component spreads down the hierarchy.
 * SetGreyscale then swaps the shaders here and calls itself on each child that has the component.
 */
using UnityEngine;

public class cGreyscaleObject : MonoBehaviour
{
    private MeshRenderer m_Renderer;
    private Shader[] m_Shaders;
    private Shader m_GreyscaleShader;

    void Awake()
    {
        m_Renderer = GetComponent<MeshRenderer>();
        if (m_Renderer != null)
        {
            // Original shaders are stored by material index, so restoring them assumes the
            // material count is unchanged since Awake.
            m_Shaders = new Shader[m_Renderer.materials.Length];
            for (int i = 0; i < m_Renderer.materials.Length; i++)
            {
                m_Shaders[i] = m_Renderer.materials[i].shader;
            }

            m_GreyscaleShader = Shader.Find("Mobile/Diffuse - greyscale");
        }

        // Objects without a MeshRenderer still pass the component on to their children.
        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            GameObject ChildObject = gameObject.transform.GetChild(i).gameObject;

            cGreyscaleObject GreyscaleObject = ChildObject.GetComponent<cGreyscaleObject>();
            if (GreyscaleObject == null)
            {
                ChildObject.AddComponent<cGreyscaleObject>();
            }
        }
    }

    public void SetGreyscale(bool bGreyscale)
    {
        if (m_Renderer != null)
        {
            if (bGreyscale)
            {
                for (int i = 0; i < m_Renderer.materials.Length; i++)
                {
                    m_Renderer.materials[i].shader = m_GreyscaleShader;
                }
            }
            else
            {
                for (int i = 0; i < m_Renderer.materials.Length; i++)
                {
                    m_Renderer.materials[i].shader = m_Shaders[i];
                }
            }
        }

        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            GameObject ChildObject = gameObject.transform.GetChild(i).gameObject;

            cGreyscaleObject GreyscaleObject = ChildObject.GetComponent<cGreyscaleObject>();
            if (GreyscaleObject != null)
            {
                GreyscaleObject.SetGreyscale(bGreyscale);
            }
        }
    }
}
