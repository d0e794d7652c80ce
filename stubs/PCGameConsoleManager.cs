// Stand-in for PCGameConsoleManager, the companion program that PcGameConsole starts on exit.
// The real program is not available; this one ends at once.
namespace PCGameConsoleManager
{
    internal static class Program
    {
        private static void Main()
        {
        }
    }
}
