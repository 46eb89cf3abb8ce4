// Stand-in for the TextMeshPro text component: holds its text.
using UnityEngine;

namespace TMPro
{
	public class TextMeshProUGUI : MonoBehaviour
	{
		public string text;
	}
}
