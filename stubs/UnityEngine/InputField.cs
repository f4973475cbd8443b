// Stand-in for the Unity engine (UnityEngine.UI): a text entry field; the host types by setting text.
namespace UnityEngine.UI
{
	public class InputField : Selectable
	{
		private string current = string.Empty;

		/// <summary>
		/// The Text that shows the entry (a child object in a scene).
		/// </summary>
		public Text textComponent;

		public string text
		{
			get { return current; }
			set { current = value ?? string.Empty; }
		}
	}
}
