namespace Oblania.MockUp.Modules.InstallationDetail
{
    /// <summary>
    /// A screen that shows one installation's detail: the detail screen and the installation's home screen. Nothing is
    /// called through it; it names the two as such, as IViewModel names the factory's screens.
    /// </summary>
    public interface IInstallationDetailHost
    {
    }
}
