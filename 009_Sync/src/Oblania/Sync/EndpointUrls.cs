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
                    return "http://10.8.6.202:3004/";
                default:
                    // An endpoint value not listed here yields an empty base address, not an
                    // exception.
                    return "";
            }
        }
    }
}
