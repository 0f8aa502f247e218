/*
 * Keeps a text label in step with the player's saved coin total and, on SpaffCoins, counts the
 * label up by a given amount while flying pooled coins from m_StartSprite to m_EndSprite. Awake
 * builds a fixed pool of coin objects that are reused. A coin counts as free while it is inactive,
 * and cFlyingCoin deactivates it when it lands. During a count-up the label shows the stored base
 * total plus a smoothed fraction of the amount. After the count-up ends, or whenever the saved
 * total changes, the label is reloaded from save data.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class cCoinSpaff : MonoBehaviour
{
    public GameObject m_FlyingCoinTemplate;
    public TextMeshProUGUI m_CoinsText;
    public GameObject m_StartSprite;
    public GameObject m_EndSprite;

    public float m_CountUpTime;
    public float m_FlyingCoinSpawnTime;
    public int m_FlyingCoinCount;

    private int m_Amount;
    private float m_fCountUpTimer;
    private bool m_bCountUp;

    private float m_fFlyingCoinSpawnTimer;
    private bool m_bSpawnFlyingCoins;

    private int m_CoinsAmount;
    private List<GameObject> m_FlyingCoins = new List<GameObject>();

    private bool m_bDoubleTime;

	// Use this for initialization
	void Awake ()
    {
        // The pool size is fixed here. When more coins are wanted than are inactive, spawning
        // stops for the rest of that count-up.
        for(int i = 0; i < m_FlyingCoinCount; i++)
        {
            GameObject clFlyingCoin = GameObject.Instantiate(m_FlyingCoinTemplate);
            clFlyingCoin.transform.SetParent(transform, false);
            clFlyingCoin.SetActive(false);
            m_FlyingCoins.Add(clFlyingCoin);
        }	
	}

    void OnEnable()
    {
        for (int i = 0; i < m_FlyingCoins.Count; i++)
        {
            m_FlyingCoins[i].SetActive(false);
        }

        m_bCountUp = false;
        m_bSpawnFlyingCoins = false;

        // This total is the base that a later count-up adds to.
        m_CoinsAmount = cSaveDataComponent_Player.GetInstance().GetSaveData().GetCoins();
        m_CoinsText.text = m_CoinsAmount.ToString();
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (m_bCountUp)
        {
            m_fCountUpTimer += Time.deltaTime;

            // Double time doubles the duration, so an m_CountUpTime of 1 becomes 2 seconds.
            float fUsedCountUpTime = m_CountUpTime;
            if (m_bDoubleTime)
            {
                fUsedCountUpTime *= 2;
            }

            // Clamping here and clearing m_bCountUp sends the last frame to the else branch below,
            // which shows the saved total instead of the interpolated one.
            if (m_fCountUpTimer >= fUsedCountUpTime)
            {
                m_fCountUpTimer = fUsedCountUpTime;
                m_bCountUp = false;
            }

            if (m_bCountUp)
            {
                // Worked example: with a base of 50 and an amount of 100, halfway through the
                // count-up SmoothStep gives 0.5, so the label reads 100. The int cast truncates
                // the fraction.
                float t = Mathf.SmoothStep(0.0f, 1.0f, m_fCountUpTimer / fUsedCountUpTime);
                float fCoins = m_Amount * t;
                int iCoins = m_CoinsAmount + (int)fCoins;
                m_CoinsText.text = iCoins.ToString();

                if (m_bSpawnFlyingCoins)
                {
                    m_fFlyingCoinSpawnTimer += Time.deltaTime;

                    if (m_fFlyingCoinSpawnTimer >= m_FlyingCoinSpawnTime)
                    {
                        m_fFlyingCoinSpawnTimer = 0.0f;

                        // Once the pool is empty, spawning is switched off for this count-up even
                        // if coins land later and free up.
                        if (!SpawnFlyingCoin())
                        {
                            m_bSpawnFlyingCoins = false;
                        }
                    }
                }
            }
            else
            {
                m_CoinsAmount = cSaveDataComponent_Player.GetInstance().GetSaveData().GetCoins();
                m_CoinsText.text = m_CoinsAmount.ToString();
            }
        }
        else if (cSaveDataComponent_Player.GetInstance().GetSaveData().GetCoins() != m_CoinsAmount)
        {
            m_CoinsAmount = cSaveDataComponent_Player.GetInstance().GetSaveData().GetCoins();
            m_CoinsText.text = m_CoinsAmount.ToString();
        }
    }
    /// <summary>
    /// The first coin spawns immediately and the rest follow one per m_FlyingCoinSpawnTime while
    /// the count-up runs. A new call restarts the count-up from the current base.
    /// </summary>
    public void SpaffCoins(int Amount, bool bDoubleTime = false)
    {
        m_Amount = Amount;
        m_bDoubleTime = bDoubleTime;
        m_bCountUp = true;
        m_bSpawnFlyingCoins = true;
        m_fCountUpTimer = 0.0f;
        m_fFlyingCoinSpawnTimer = 0.0f;

        SpawnFlyingCoin();
    }

    bool SpawnFlyingCoin()
    {
        // Positions are read on every spawn, so moving either sprite affects only the coins
        // launched after the move.
        Vector3 StartPos = m_StartSprite.GetComponent<RectTransform>().position;
        Vector3 EndPos = m_EndSprite.GetComponent<RectTransform>().position;
        GameObject clFlyingCoin = GetFreeFlyingCoin();
        if (clFlyingCoin != null)
        {
            clFlyingCoin.GetComponent<cFlyingCoin>().Fly(StartPos, EndPos);
            cAudioManager.GetInstance().TryPlaySound(cAudioManager.eSound.COIN_COLLECT);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns the first inactive pooled coin, or null when every coin is in flight.
    /// </summary>
    GameObject GetFreeFlyingCoin()
    {
        for (int i = 0; i < m_FlyingCoins.Count; i++)
        {
            if (!m_FlyingCoins[i].activeSelf)
            {
                return m_FlyingCoins[i];
            }
        }

        return null;
    }
} // class cCoinSpaff
