/*
 * Checks command-line arguments for a flag, ignoring case.
 */
using System;
using System.Linq;

namespace GarmeRia.Configuration.Helper
{
    public static class ArgsHelper
    {
        public const string DoNotUpdateAtStartupArg = "--do-not-update-at-startup";

        public static bool ParamExists(string[] args, string paramName)
        {
            // A null or empty argument array holds no flags.
            if (args == null || args.Length == 0)
                return false;

            // Only whole arguments match: --DO-NOT-UPDATE-AT-STARTUP matches, but
            // --do-not-update-at-startup=1 does not.
            return args.Any(x => String.Equals(x, paramName, StringComparison.OrdinalIgnoreCase));
        }
    }
}
