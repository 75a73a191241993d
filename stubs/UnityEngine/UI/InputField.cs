// Stand-in for UnityEngine.UI.InputField (Unity UI): a UI text box; the Player or a test sets its text.
namespace UnityEngine.UI
{
	public class InputField : Selectable
	{
		public string text = "";
		public bool readOnly;
	}
}
