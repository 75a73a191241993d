// Stand-in for UnityEngine.WaitForEndOfFrame (Unity engine): resume at the end of the frame.
namespace UnityEngine
{
	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}
}
