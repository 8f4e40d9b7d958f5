/*
 * Checks the manifest that TimingsLibrary.Initialise returns through a TestHost: exactly three
 * entries, the type value from StringTable, properties holding this assembly's name and version,
 * and exports including TimingService and ICounterManager.
 */
using Ace.Manifests;
using Ace.Timings.Counters;
using Ace.Timings.Service;
using App.Bootstrap;
using App.Strings;
using Xunit;

namespace Ace.Timings.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartReturnsTheManifestOfThisAssembly()
        {
            var manifest = new TestHost().Manifest;
            var assemblyName = typeof(TimingsLibrary).Assembly.GetName();

            Assert.Equal(3, manifest.Count);
            Assert.Equal(StringTable.GetManifestTypeValue(), manifest[StringTable.GetManifestTypeKey()]);
            var properties = Assert.IsType<LibraryManifestLibraryProperties>(manifest[StringTable.GetManifestPropertiesKey()]);
            Assert.Equal(assemblyName.Name, properties.Name);
            Assert.Equal(assemblyName.Version.ToString(), properties.Version);
            // Assert.IsType matches the exact type, so exports must be a Type[] and not another
            // collection.
            var exports = Assert.IsType<System.Type[]>(manifest[StringTable.GetManifestExportsKey()]);
            Assert.Contains(typeof(TimingService), exports);
            Assert.Contains(typeof(ICounterManager), exports);
        }
    }
}
