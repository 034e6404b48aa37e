/*
 * A single static switch, EnableLog, in the LogSystem namespace.
 */
namespace LogSystem
{
    public static class Logger
    {
        public static bool EnableLog;
    }
}
