// Stand-in for the Facebook SDK for Unity (Facebook.Unity): the FB.Init callback type.
namespace Facebook.Unity
{
    public delegate void InitDelegate();
}
