/*
 * Holds the assembly's version constants: the release number, a pre-release suffix taken from the
 * nested set of suffixes, and a build number mask.
 */
namespace com.evralin.api.dordevo.punter.Properties {
    internal class AssemblyVersion {
        public const string Version = "1.11.7";
        public const string PreReleaseSuffix = PreReleaseSuffixes.Alpha;
        public const string BuildNumberMask = "100";

        #region PreReleaseSuffixes

        private static class PreReleaseSuffixes {
            public const string Alpha = "alpha";
            public const string Beta = "beta";
            public const string Rc = "rc";
        }

        #endregion
    }
}
