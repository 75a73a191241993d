// Stand-in for the namespace SimpleJSON.MiniGames of a third-party plug-in: the game names it only in a `using` line.
namespace SimpleJSON.MiniGames
{
    internal static class SimpleJsonMiniGamesNamespace
    {
    }
}
