/*
 * Compile-time string constants for the assembly version: a base version, a pre-release label and
 * a build number mask.
 */
namespace com.evralin.cs.api.common.Properties
{
    internal class AssemblyVersion
    {
        public const string Version = "1.0.2";

        /// <summary>
        /// Selects the alpha label from the nested set.
        /// </summary>
        public const string PreReleaseSuffix = PreReleaseSuffixes.Alpha;
        public const string BuildNumberMask = "4";

        private class PreReleaseSuffixes
        {
            public const string Alpha = "alpha";
            public const string Beta = "beta";
            public const string Rc = "rc";
        }
    }
}
