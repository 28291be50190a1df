using Oblania.Data;
using System;

namespace Oblania.Sync
{
    public static class EndpointUrls
    {
        public static String Address(Endpoint endpoint)
        {
            switch (endpoint)
            {
                case Endpoint.Public:
                    return "https://my.lightcloud.example/";
                case Endpoint.Dev:
                    return "https://internal-my.lightcloud.example/";
                case Endpoint.Local:
                    // OBLANIA_LOCAL_CLOUD_URL points the local endpoint at another server (such as
                    // stubs/CloudServer on 127.0.0.1); unset, the address below is used.
                    return Environment.GetEnvironmentVariable("OBLANIA_LOCAL_CLOUD_URL") ?? "http://10.8.6.202:3004/";
                default:
                    // An endpoint value not listed here yields an empty base address, not an
                    // exception.
                    return "";
            }
        }
    }
}
