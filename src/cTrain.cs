/*
 * Runs one train of pooled mine carts across a lane. FullSteamAhead clears any previous carts,
 * picks a random speed and cart count, places the carts one unit apart behind the train, and
 * activates it. Update then moves the train along local x each frame until it reaches its end
 * point, where Stop returns the carts to the pool and hides the train. HasPassed tells callers
 * whether the train has gone past the player.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class cTrain : MonoBehaviour
{
    public float m_MinSpeed;
    public float m_MaxSpeed;
    public int m_MinCarts;
    public int m_MaxCarts;
    
    private List<GameObject> m_Carts = new List<GameObject>();
    private int m_CartCount;
    private Vector3 m_StartPosition;
    private float m_fSpeed;
    private cPlayerController m_Player;
    private bool m_bOpposite;

    void Awake()
    {
        //if the parent rotation isn't 0, we're going the opposite way!
        if (transform.parent.localRotation.y != 0)
        {
            m_bOpposite = true;
        }

        m_Player = cPlayerController.GetInstance();
    }

    void Update()
    {
        if (gameObject.activeSelf && !cGame.IsPaused())
        {
            float fScale = m_fSpeed * Time.deltaTime;
            float fX = transform.localPosition.x + fScale;

            // The end point is the mirrored start plus the train length; e.g. start x -10 with
            // three carts (m_CartCount 4) stops at x 12.
            if (fX >= (-m_StartPosition.x + (m_CartCount - 2)))
            {
                Stop();
            }
            else
            {
                transform.localPosition = new Vector3(fX, m_StartPosition.y, m_StartPosition.z);
            }
        }
    }

    void OnDisable()
    {
        Stop();
    }

    public void FullSteamAhead(Vector3 StartPosition)
    {
        Stop();

        m_fSpeed = UnityEngine.Random.Range(m_MinSpeed, m_MaxSpeed);

        // The integer Range excludes its upper bound, so adding 1 lets m_MaxCarts be picked.
        int iNumCarts = UnityEngine.Random.Range(m_MinCarts, m_MaxCarts + 1);

        m_StartPosition = StartPosition;

        float fZ = 0.0f;
        while (m_CartCount < iNumCarts)
        {
            // figure out what cart adding
            cObjectManager.eObjectTypes eObject = cObjectManager.eObjectTypes.OBJECT_TYPE_MINE_CART_EMPTY;
            // About 10 percent of carts carry a man, 45 percent carry gold and 45 percent are
            // empty.
            float fProbability = UnityEngine.Random.Range(0.0f, 1.0f);
            if (fProbability <= 0.10f)
            {
                eObject = cObjectManager.eObjectTypes.OBJECT_TYPE_MINE_CART_MAN;
            }
            else if (fProbability <= 0.55f)
            {
                eObject = cObjectManager.eObjectTypes.OBJECT_TYPE_MINE_CART_GOLD;
            }

            cObjectManager MyObjectManager = cObjectManager.GetInstance();
            GameObject Cart = MyObjectManager.GetFreeObject(eObject, gameObject);
            if (Cart != null)
            {
                m_Carts.Add(Cart);

                Cart.transform.localPosition = new Vector3(0, 0, fZ);
            }
            else
            {
                // When the pool is out of carts, the train runs with fewer than planned.
                break;
            }

            m_CartCount++;

            fZ--;
        }

        // After the loop m_CartCount is one more than the number of carts placed; Update and
        // HasPassed use that value as the train length.
        m_CartCount++;

        transform.localPosition = m_StartPosition;
        gameObject.SetActive(true);
    }

    public void Stop()
    {
        for (int i = 0; i < m_Carts.Count; i++)
        {
            cObjectManager MyObjectManager = cObjectManager.GetInstance();
            if (MyObjectManager != null && m_Carts[i] != null)
            {
                MyObjectManager.DoneWithObject(m_Carts[i]);
            }
        }
        m_Carts.Clear();

        m_CartCount = 0;

        gameObject.SetActive(false);
    }

    public bool HasPassed()
    {
        // An inactive train always counts as passed.
        if (gameObject.activeSelf)
        {
            // e.g. going the normal way at world x 5 with m_CartCount 4, the train has passed once
            // the player's x is 2 or less.
            if (m_bOpposite)
            {
                // subtract two as the mine cart man is a third smaller
                if ((transform.position.x + (m_CartCount - 2)) <= m_Player.transform.position.x)
                {
                    return true;
                }
            }
            else
            {
                // subtract one as we're at where the back of the train starts
                if ((transform.position.x - (m_CartCount - 1)) >= m_Player.transform.position.x)
                {
                    return true;
                }
            }

            return false;
        }

        return true;
    }
}
