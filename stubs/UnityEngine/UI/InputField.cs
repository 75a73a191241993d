// Stand-in for UnityEngine.UI.InputField (Unity UI): a UI text box; the Player or a test sets its text,
// and the Text it shows its text in (textComponent), as in Unity, shows it too.
namespace UnityEngine.UI
{
	public class InputField : Selectable
	{
		string mText = "";

		public Text textComponent;
		public bool readOnly;

		public string text
		{
			get { return mText; }
			set
			{
				mText = value ?? "";
				if (textComponent != null)
					textComponent.text = mText;
			}
		}
	}
}
