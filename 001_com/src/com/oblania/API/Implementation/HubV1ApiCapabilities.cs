/*
 * Tells callers that a V1 hub supports no compressed bodies, multi-PUT or V2 observers.
 */
namespace com.oblania.API.Implementation
{
    using Newtonsoft.Json;
    using Oblania.Types;

    internal class HubV1ApiCapabilities : IHubCapabilities
    {
        public bool SupportsCompressedBody => false;

        public bool SupportsMultiPut => false;

        public bool SupportsV2Observers => false;
    }
}
