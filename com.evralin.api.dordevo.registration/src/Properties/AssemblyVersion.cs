/*
 * Version string, pre-release suffix and build number mask as compile-time constants.
 */
namespace com.evralin.api.dordevo.registration.Properties {
    internal class AssemblyVersion {
        public const string Version = "2.1.2";
        public const string PreReleaseSuffix = "alpha";
        public const string BuildNumberMask = "043";

        /// <summary>
        /// Private, so these suffix choices are visible only inside AssemblyVersion.
        /// </summary>
        private static class PreReleaseSuffixes {
            public const string Alpha = "alpha";
            public const string Beta = "beta";
            public const string Rc = "rc";
        }
    }
}
