// Stand-in for TextMeshPro's UI text (TMPro.TextMeshProUGUI): a component that holds its text.
using UnityEngine;

namespace TMPro
{
	public class TextMeshProUGUI : Component
	{
		public string text { get; set; } = "";

		public void SetText(string sourceText)
		{
			text = sourceText;
		}
	}
}
