// Stand-in for the game engine's UI package (UnityEngine.UI, UnityEngine.EventSystems): UI
// components hold what is set on them; a scroll rect moves its content to its scroll position.
namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour
	{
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
		public RectTransform content;
		public bool horizontal = true;
		public bool inertia = true;
		public Vector2 velocity;
		private float m_HorizontalNormalizedPosition;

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
