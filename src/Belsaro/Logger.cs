/*
 * Start-up of the game's logging. The game logs straight through Debug, which prints each line,
 * so there is nothing to set up.
 */
namespace Belsaro
{
    public static class Logger
    {
        public static void Init()
        {
        }
    }
}
