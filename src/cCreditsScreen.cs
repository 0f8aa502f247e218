/*
 * Each time the credits screen is enabled, fills the version label from two version strings of the
 * app singleton, and keeps a static instance for lookup.
 */
using ElneRex;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class cCreditsScreen : cScreen {
    public TextMeshProUGUI m_Version;

    private static cCreditsScreen ms_Instance = null;
    public static cCreditsScreen GetInstance() { return ms_Instance; }

    private void Awake() {
        ms_Instance = this;
    }

    private void OnDestroy() {
        ms_Instance = null;
    }

    private void OnEnable() {
        m_Version.text = "p4-" + FatApp.GetInstance().GetP4Version() + " (" + FatApp.GetInstance().GetBundleVersion() + ")";
    }
}
