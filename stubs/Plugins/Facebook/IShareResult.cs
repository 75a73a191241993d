// Stand-in for the Facebook SDK for Unity (Facebook.Unity): a callback's result.
namespace Facebook.Unity
{
    public interface IShareResult : IResult
    {
    }
}
