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
                    // The LocalCloudUrl setting (its default is http://10.8.6.202:3004/) may point it
                    // at another server, such as stubs/CloudServer on 127.0.0.1.
                    return Oblania.MockUp.Properties.Settings.Default.LocalCloudUrl;
                default:
                    // An endpoint value not listed here yields an empty base address, not an
                    // exception.
                    return "";
            }
        }
    }
}
