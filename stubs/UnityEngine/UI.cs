// Stand-in for the game engine's UI package (UnityEngine.UI, UnityEngine.EventSystems): UI
// components hold what is set on them; a scroll rect moves its content to its scroll position,
// is dragged by a touch and carries on after it, and passes its drag events to its object's
// event triggers.
namespace UnityEngine.EventSystems
{
	using System;
	using System.Collections.Generic;

	public class UIBehaviour : MonoBehaviour
	{
	}

	public enum EventTriggerType
	{
		Drag,
		EndDrag
	}

	/// <summary>
	/// Calls the methods that the scene lists for an event on this object: each entry names the
	/// event, a script and the script's method.
	/// </summary>
	public class EventTrigger : MonoBehaviour
	{
		[Serializable]
		public class Entry
		{
			public EventTriggerType eventID;
			public MonoBehaviour target;
			public string methodName;
		}

		public List<Entry> triggers = new List<Entry>();

		internal void Send(EventTriggerType Event)
		{
			foreach (Entry Trigger in triggers)
			{
				if (Trigger.eventID == Event && Trigger.target != null)
				{
					Trigger.target.GetType().GetMethod(Trigger.methodName).Invoke(Trigger.target, null);
				}
			}
		}
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.EventSystems;

	public class Graphic : UIBehaviour
	{
	}

	public class MaskableGraphic : Graphic
	{
	}

	public class Image : MaskableGraphic
	{
		[SerializeField] private Sprite m_Sprite;

		public Sprite sprite
		{
			get { return m_Sprite; }
			set { m_Sprite = value; }
		}
	}

	public class Selectable : UIBehaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable
	{
	}

	public class ScrollRect : UIBehaviour
	{
		// How far a touch moves before it drags, in pixels.
		private const float m_DragThreshold = 10;

		public RectTransform content;
		public bool horizontal = true;
		public bool inertia = true;
		// The part of the velocity left after a second of carrying on.
		public float decelerationRate = 0.135f;
		public Vector2 velocity;
		private float m_HorizontalNormalizedPosition;

		private bool m_bTouched;
		private bool m_bDragging;
		private Vector3 m_TouchStart;
		private Vector3 m_LastTouch;
		private float m_DragStartPosition;
		private float m_PreviousContentX;

		// The event system's part: a touch that moves past the threshold drags the content with
		// the finger; the drag and its end go to the event triggers on this object.
		private void Update()
		{
			if (Input.GetMouseButtonDown(0))
			{
				m_bTouched = true;
				m_TouchStart = Input.mousePosition;
			}
			if (!m_bTouched)
			{
				return;
			}
			if (!m_bDragging && (Input.mousePosition - m_TouchStart).magnitude >= m_DragThreshold)
			{
				m_bDragging = true;
				m_DragStartPosition = m_HorizontalNormalizedPosition;
				m_LastTouch = m_TouchStart;
			}
			if (m_bDragging && (Input.mousePosition - m_LastTouch).magnitude > 0)
			{
				m_LastTouch = Input.mousePosition;
				// The event triggers hear of the drag first, then the content follows the finger.
				SendToTriggers(EventTriggerType.Drag);
				if (horizontal)
				{
					float Moved = m_LastTouch.x - m_TouchStart.x;
					horizontalNormalizedPosition = Mathf.Clamp(m_DragStartPosition - Moved / ScrollWidth(), 0, 1);
				}
			}
			if (Input.GetMouseButtonUp(0))
			{
				m_bTouched = false;
				if (m_bDragging)
				{
					m_bDragging = false;
					SendToTriggers(EventTriggerType.EndDrag);
				}
			}
		}

		// While dragged, the velocity follows the finger; after, it carries the content on and
		// dies away while inertia is on.
		private void LateUpdate()
		{
			if (m_bDragging)
			{
				float FingerVelocity = (content.localPosition.x - m_PreviousContentX) / Time.deltaTime;
				velocity = new Vector2(Mathf.Lerp(velocity.x, FingerVelocity, Time.deltaTime * 10), 0);
			}
			else if (inertia && velocity.x != 0)
			{
				velocity = new Vector2(velocity.x * Mathf.Pow(decelerationRate, Time.deltaTime), 0);
				float Position = m_HorizontalNormalizedPosition - velocity.x * Time.deltaTime / ScrollWidth();
				horizontalNormalizedPosition = Mathf.Clamp(Position, 0, 1);
				if (Mathf.Abs(velocity.x) < 1 || Position != m_HorizontalNormalizedPosition)
				{
					velocity = new Vector2(0, 0);
				}
			}
			else
			{
				velocity = new Vector2(0, 0);
			}
			m_PreviousContentX = content.localPosition.x;
		}

		private void SendToTriggers(EventTriggerType Event)
		{
			foreach (EventTrigger Trigger in GetComponents<EventTrigger>())
			{
				Trigger.Send(Event);
			}
		}

		// How far the content moves between the two ends.
		private float ScrollWidth()
		{
			RectTransform Viewport = transform as RectTransform;
			return content.rect.width - (Viewport == null ? 0 : Viewport.rect.width);
		}

		/// <summary>
		/// 0 shows the left end of the content and 1 its right end. The content's origin is its
		/// left edge, which starts at this rect's left edge and slides left by the part of the
		/// content's width that does not fit.
		/// </summary>
		public float horizontalNormalizedPosition
		{
			get { return m_HorizontalNormalizedPosition; }
			set
			{
				m_HorizontalNormalizedPosition = value;
				if (content != null)
				{
					RectTransform Viewport = transform as RectTransform;
					float ViewportWidth = Viewport == null ? 0 : Viewport.rect.width;
					Vector3 Position = content.localPosition;
					content.localPosition = new Vector3(-ViewportWidth / 2 - value * (content.rect.width - ViewportWidth), Position.y, Position.z);
				}
			}
		}
	}
}
