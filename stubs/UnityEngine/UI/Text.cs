// Stand-in for Unity's UI text (not Unity's code): holds the text it would draw.
namespace UnityEngine.UI {
	public class Text : MonoBehaviour {
		public string text = "";
	}
}
