// Stand-in for the namespace SmartConfig of a third-party plug-in: the game names it only in a `using` line.
namespace SmartConfig
{
    internal static class SmartConfigNamespace
    {
    }
}
