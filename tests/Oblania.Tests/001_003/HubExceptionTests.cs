using System;
using System.Collections.Generic;
using System.Linq;
using com.oblania.IoC;
using Xunit;

namespace Oblania.Tests
{
    /// <summary>
    /// 002's hub exceptions as the provisioning code reads them: the code, the message and the
    /// per-device failures.
    /// </summary>
    public class HubExceptionTests
    {
        [Fact]
        public void AProvisioningFailureOfSeveralDevicesCarriesEachDevicesCode()
        {
            var devices = new List<Tuple<ISection, ProvisioningException.ProvisioningErrorCode>>
            {
                Tuple.Create((ISection)null, ProvisioningException.ProvisioningErrorCode.AlreadyProvisioned),
            };

            var exception = new ProvisioningException(devices);

            Assert.Equal(ProvisioningException.ProvisioningErrorCode.SeeDeviceList, exception.ErrorCode);
            Assert.Equal("SeeDeviceList", exception.Message);
            Assert.Same(devices, exception.Devices);
            Assert.Empty(new ProvisioningException(ProvisioningException.ProvisioningErrorCode.NoPANExists).Devices);
        }

        private class LinkDown : ProvisioningError
        {
            public LinkDown() : base("link down") { }
            public override string UserShortMessage { get { return "Hub unreachable"; } }
            public override string UserLongMessageHeader { get { return ""; } }
            public override string UserLongMessage { get { return ""; } }
            public override string InstallerShortMessage { get { return ""; } }
            public override string InstallerLongMessageHeader { get { return "Check the hub's cable"; } }
            public override string InstallerLongMessage { get { return ""; } }
            public override string EventMessage { get { return ""; } }
        }

        [Fact]
        public void AReportedFailureIsTheOneErrorTheDiagnosticsScreenReads()
        {
            var report = new LinkDown();

            var exception = new ProvisioningException(report);

            // DiagnosticsViewModel expects exactly one error and shows its texts.
            Assert.Same(report, exception.Errors.Single());
            Assert.Equal("Hub unreachable", exception.AllErrorsInException.Single().UserShortMessage);
            Assert.Equal(ProvisioningException.ProvisioningErrorCode.SeeDeviceList, exception.ErrorCode);
            Assert.Empty(new ProvisioningException().Errors);
        }

        [Fact]
        public void AHubStatusNumberIsReadAsTheHubsStatusCode()
        {
            var exception = new N4StatusException(10);

            Assert.Equal(N4Definitions.N4StatusCode.N4Status_AlreadyProvisioned, exception.StatusCode);
            Assert.Equal(10, exception.StatusCodeValue);
            Assert.EndsWith("10", exception.Message);
        }
    }
}
