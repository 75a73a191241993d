// Stand-in for UnityEngine.AsyncOperation (Unity engine): a coroutine yielding one waits until isDone.
namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		internal bool mDone;
		internal float mProgress;

		public virtual bool isDone { get { return mDone; } }
		public virtual float progress { get { return mProgress; } }
		public bool allowSceneActivation { get; set; } = true;
	}
}
