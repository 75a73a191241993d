// Stand-in for the namespace CodeStage.AntiCheat.ObscuredTypes of a third-party plug-in: the game names it only in a `using` line.
namespace CodeStage.AntiCheat.ObscuredTypes
{
    internal static class AntiCheatObscuredTypesNamespace
    {
    }
}
