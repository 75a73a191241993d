// Stand-in for the namespace CodeStage.AntiCheat.Common of a third-party plug-in: the game names it only in a `using` line.
namespace CodeStage.AntiCheat.Common
{
    internal static class AntiCheatCommonNamespace
    {
    }
}
