// Stand-in for the Facebook SDK for Unity (Facebook.Unity): the login callback's result.
namespace Facebook.Unity
{
    public interface ILoginResult : IResult
    {
        AccessToken AccessToken { get; }
    }
}
