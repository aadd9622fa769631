// Stand-in for Unity's UI (UnityEngine.UI; not Unity's code): the text, image, button and slider
// members the scripts use. Taps are the host's part (see example/).
namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text = "";
	}

	public class Image : MonoBehaviour
	{
		public Color color = Color.white;
		public Sprite sprite;
		public Sprite overrideSprite;
	}

	public class Button : MonoBehaviour
	{
		public Image image { get { return GetComponent<Image>(); } }
	}

	public class Slider : MonoBehaviour
	{
		public float value;
	}
}
