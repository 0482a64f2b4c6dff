// Stand-in for the Unity engine's UI module (not available here): the values its components hold.
namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
	}

	public class Image : Component
	{
		public float fillAmount = 1;
		public Sprite sprite;
	}

	public class Slider : Component
	{
		public float value;
	}
}
