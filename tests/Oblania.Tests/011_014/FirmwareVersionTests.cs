using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Oblania.Tests.Part011_014
{
    // Firmware versions as the firmware catalog (008 FirmwareLookup) and the provisioning checks
    // read and order them, through 012's VersionTools and VersionComparer.
    public class FirmwareVersionTests
    {
        [Fact]
        public void CatalogOrdersVersionsAndRefusesSameNumbers()
        {
            var v = VersionComparer.Parse("1.10.2+rc7");
            Assert.Equal(new ushort[] { 1, 10, 2 }, new[] { v.Major, v.Minor, v.Patch });
            Assert.Equal("1.10.2+rc7", v.ToVersionString());

            // The catalog keeps the newer of two images for one device key...
            var older = VersionComparer.Parse("1.9.12+5");
            Assert.True(VersionComparer.IsOlder(older, v));
            Assert.False(VersionComparer.IsOlder(v, older));

            // ...and refuses a second image with the same major/minor/patch, whatever its build.
            var sameNumbers = VersionComparer.Parse("1.10.2+rc8");
            Assert.False(VersionComparer.AreSameVersion(sameNumbers, v));
            Assert.True(VersionComparer.AreSameNumbersDifferentBuild(sameNumbers, v));
            Assert.True(VersionComparer.AreSameVersion(VersionComparer.Parse("1.10.2+rc7"), v));
            Assert.False(VersionComparer.AreSameVersion(older, v) || VersionComparer.AreSameNumbersDifferentBuild(older, v));

            var sorted = new[] { "2.0.0+1", "1.10.2+rc7", "1.9.12+5", "1.2.0+0" }
                .Select(VersionComparer.Parse).OrderBy(x => x, new VersionComparer())
                .Select(x => x.ToVersionString()).ToArray();
            Assert.Equal(new[] { "1.2.0+0", "1.9.12+5", "1.10.2+rc7", "2.0.0+1" }, sorted);

            IComparer<string> byText = new VersionStringComparer();
            Assert.True(byText.Compare("1.10.0", "1.2.0") > 0);
        }

        [Fact]
        public void MalformedVersionTextIsRefused()
        {
            Assert.Throws<Exception>(() => VersionComparer.Parse("not-a-version"));
            Assert.False(VersionComparer.IsValid("not-a-version"));
            Assert.False(VersionComparer.IsValid("0.0.0+0"));
            Assert.True(VersionComparer.IsValid("1.4.0+0"));

            var loose = "not-a-version".ParseVersionLoose();
            Assert.Equal("0.0.0+", loose.ToVersionString());
            // The hardware checks read an unparsable device version as 0.0.0 and go on.
            Assert.Equal("0.0.0+", VersionComparer.ParseSafe("not-a-version").ToVersionString());
            Assert.True(VersionComparer.IsLessThanOrEqualTo("1.4.0+9", "1.4.0+0"));
            Assert.False(VersionComparer.IsLessThanOrEqualTo("1.4.1+0", "1.4.0+0"));

            // Feature addresses are known per build, so only that exact build matches.
            Assert.True(VersionComparer.SoftwareFeaturesSupported("1.7.1+rc11-cad48", "1.7.1+rc11-cad48"));
            Assert.False(VersionComparer.SoftwareFeaturesSupported("1.7.1+rc12-0a1b2", "1.7.1+rc11-cad48"));

            // The provisioning checks compare version text; a device below 1.4.0 is "before" it.
            Assert.True(VersionComparer.IsOlder("1.3.9+2", "1.4.0+0"));
            Assert.False(VersionComparer.IsOlder("1.4.0+7", "1.4.0+0"));
        }
    }
}
