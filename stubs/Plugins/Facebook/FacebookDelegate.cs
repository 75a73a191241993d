// Stand-in for the Facebook SDK for Unity (Facebook.Unity): the callback type of its calls.
namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result) where T : IResult;
}
