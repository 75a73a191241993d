// Stand-in for the namespace SimpleJSON of a third-party plug-in: the game names it only in a `using` line.
namespace SimpleJSON
{
    internal static class SimpleJsonNamespace
    {
    }
}
