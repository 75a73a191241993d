// Stand-in for the namespace SA.Foundation.Templates of a third-party plug-in: the game names it only in a `using` line.
namespace SA.Foundation.Templates
{
    internal static class SaFoundationTemplatesNamespace
    {
    }
}
