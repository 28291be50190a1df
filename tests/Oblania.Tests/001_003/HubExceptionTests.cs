using System;
using System.Collections.Generic;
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
