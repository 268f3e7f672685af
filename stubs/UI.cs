// Stand-in for Unity's UnityEngine.UI: the UI components the scripts read and set.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Color color = Color.white;
	}

	public class Toggle : Behaviour
	{
		public bool isOn = true;
	}
}
