/*
 * Sends a train along a track at random intervals and drives the track's signals. When idle, it
 * counts up to an interval picked once in Awake, then turns the signals red and starts the train
 * from its recorded start position. While the train runs, it turns the signals green once the
 * train reports it has passed, and it returns to idle when the train object deactivates. OnEnable
 * stops the train and resets to idle with green signals.
 */
using UnityEngine;
using System.Collections.Generic;

public class cTrainTrackBehaviour : MonoBehaviour 
{
	public enum eState
	{
		STATE_IDLE = 0,
		STATE_RUNNING
	};

	public GameObject m_TrainObject;
	public List<GameObject> m_Signals;
	public float m_TimeBetweenTrainsMin;
	public float m_TimeBetweenTrainsMax;

	private eState m_State;
	private float m_fTimer;

	private Vector3 m_TrainStartPosition;
	private float m_fTimeBetweenTrains;
	private cTrain m_Train;

	private List<cTrainTrackSignalBehaviour> m_SignalsBehaviours = new List<cTrainTrackSignalBehaviour>();
	
	void Awake()
	{
		m_TrainStartPosition = m_TrainObject.transform.localPosition;

		m_TrainObject.SetActive(false);

		// Picked once, so every train on this track waits the same interval.
		m_fTimeBetweenTrains = Random.Range(m_TimeBetweenTrainsMin, m_TimeBetweenTrainsMax);

		m_Train = m_TrainObject.GetComponent<cTrain>();

		for (int i = 0; i < m_Signals.Count; i++)
		{
			// Each signal entry's behaviour sits on its first child.
			GameObject signal = m_Signals[i].transform.GetChild(0).gameObject;
			m_SignalsBehaviours.Add(signal.GetComponent<cTrainTrackSignalBehaviour>());
		}
	}

	void Update()
	{
		if (!cGame.IsPaused())
		{
			switch (m_State)
			{
			case eState.STATE_IDLE:
				{
					m_fTimer += Time.deltaTime;

					if (m_fTimer >= m_fTimeBetweenTrains)
					{
						TriggerSignals(false);

						m_Train.FullSteamAhead(m_TrainStartPosition);

						m_fTimer = 0.0f;
						m_State = eState.STATE_RUNNING;
					}
				}
				break;


			case eState.STATE_RUNNING:
				{
					if (!m_TrainObject.activeSelf)
					{
						TriggerSignals(true);

						m_fTimer = 0.0f;
						m_State = eState.STATE_IDLE;
					}
					else if (m_Train.HasPassed())
					{
						// Repeats every frame after the train passes; setting green again changes
						// nothing visible.
						TriggerSignals(true);
					}
				}
				break;

			}
		}
	}

	void OnEnable()
	{
		m_State = eState.STATE_IDLE;
		m_fTimer = 0.0f;

		m_Train.Stop();

		TriggerSignals(true);
	}

	private void TriggerSignals(bool bOn)
	{
		for (int i = 0; i < m_SignalsBehaviours.Count; i++)
		{
			m_SignalsBehaviours[i].Trigger(bOn);
		}
	}
}
