/*
 * On disable, unloads each listed Image's sprite, destroys the image objects and removes this
 * component. It then asks Unity to unload unused assets and runs a garbage collection.
 */
using UnityEngine;
using UnityEngine.UI;

/** A component which is used to unload a screen. */
public class cUnloadSplashScreen : MonoBehaviour
{
    public Image[] m_ImagesToUnload;

    private void OnDisable()
    {
        for (int i = 0; i < m_ImagesToUnload.Length; i++)
        {
            Resources.UnloadAsset(m_ImagesToUnload[i].sprite);
            m_ImagesToUnload[i].sprite = null;

            Destroy(m_ImagesToUnload[i].gameObject);

            m_ImagesToUnload[i] = null;
        }

        // Removing the component stops the unload from running again on a later disable, when the
        // array entries are already null.
        Destroy(this);

        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

} // class cUnloadSplashScreen
