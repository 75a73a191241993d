// Stand-in for UnityEngine.UI.Button (Unity UI): a UI button; its handlers are the game's public methods, called by the Player's click.
namespace UnityEngine.UI
{
	public class Button : Selectable
	{
	}
}
