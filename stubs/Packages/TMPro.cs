// Stand-in for the TextMesh Pro package (TMPro): a text component that holds its text and
// colours; nothing is drawn.
using UnityEngine;

namespace TMPro
{
	public class TextMeshPro : MonoBehaviour
	{
		public string text = string.Empty;
		public Color color = Color.white;
		public Color32 faceColor = new Color32(255, 255, 255, 255);
		public float outlineWidth;
	}
}
