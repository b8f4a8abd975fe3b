using System;
using System.Configuration;
using System.Reflection;
using Xunit;

namespace GarmeRia.Tests.Helpers
{
    /// <summary>
    /// The GarmeRia tests run one at a time in the test host's own domain (GarmeRia reads the entry
    /// assembly), with this assembly's configuration in place of the host's, so that the resolvers
    /// and the mirror host point at loopback.
    /// </summary>
    public sealed class GarmeRiaFixture
    {
        public GarmeRiaFixture()
        {
            var setup = (AppDomainSetup)typeof(AppDomain).GetProperty("SetupInformationNoCopy", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(AppDomain.CurrentDomain);
            setup.ConfigurationFile = typeof(GarmeRiaFixture).Assembly.Location + ".config";
            var configSystem = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static);
            configSystem.SetValue(null, Activator.CreateInstance(configSystem.GetValue(null).GetType(), true));
        }
    }

    [CollectionDefinition(Name)]
    public sealed class GarmeRiaCollection : ICollectionFixture<GarmeRiaFixture>
    {
        public const string Name = "GarmeRia";
    }
}
