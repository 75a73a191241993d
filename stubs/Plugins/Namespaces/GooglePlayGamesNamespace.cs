// Stand-in for the namespace GooglePlayGames of a third-party plug-in: the game names it only in a `using` line.
namespace GooglePlayGames
{
    internal static class GooglePlayGamesNamespace
    {
    }
}
