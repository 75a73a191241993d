// Stand-in for the namespace SA of a third-party plug-in: the game names it only in a `using` line.
namespace SA
{
    internal static class SaNamespace
    {
    }
}
