// Stand-in for Unity's UI (UnityEngine.UI): the two components the scripts read, with no drawing.
namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}

	public class Slider : Component
	{
		public float value;
	}
}
