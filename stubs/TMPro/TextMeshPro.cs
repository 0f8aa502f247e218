// Stand-in for the TextMesh Pro UI text package: a text component that holds its text.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
	public abstract class TMP_Text : MaskableGraphic
	{
		[SerializeField] private string m_text = "";

		public virtual string text
		{
			get { return m_text; }
			set { m_text = value; }
		}
	}

	public class TextMeshProUGUI : TMP_Text
	{
	}
}
