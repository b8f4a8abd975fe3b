/*
 * Exposes one NLog logger, created once in the static constructor, for shared use.
 */
using NLog;

namespace GarmeRia.Configuration
{
    static class Log
    {
        public static Logger Instance { get; private set; }

        static Log()
        {
            Instance = LogManager.GetCurrentClassLogger();
        }
    }
}
