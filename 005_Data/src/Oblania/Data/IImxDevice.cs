/*
 * A device that exposes its ember and controller versions as System.Version, plus string imx and
 * controller hardware versions.
 */
using System;

namespace Oblania.Data
{
    using Version = System.Version;

    public interface IImxDevice
    {
        
        Version GetEmberVersion();
        Version GetControllerVersion();

        string ImxVersion { get; set; }
        string ControllerHwVersion { get; set; }
    }
}
