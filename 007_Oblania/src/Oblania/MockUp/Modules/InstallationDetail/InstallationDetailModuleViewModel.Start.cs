namespace Oblania.MockUp.Modules.InstallationDetail
{
    /// <summary>The factory hands the screen the installation's connection when it opens the installation.</summary>
    public partial class InstallationDetailModuleViewModel
    {
        internal AppContext Connection
        {
            get { return hubConnection; }
            set { hubConnection = value; }
        }
    }
}
