// Stand-in for the namespace CodeStage.AntiCheat of a third-party plug-in: the game names it only in a `using` line.
namespace CodeStage.AntiCheat
{
    internal static class AntiCheatNamespace
    {
    }
}
