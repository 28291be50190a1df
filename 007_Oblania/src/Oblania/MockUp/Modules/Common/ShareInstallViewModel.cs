using System.Threading.Tasks;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;
using Oblania.Data.Services;
using Oblania.MockUp.Common;

namespace Oblania.MockUp.Modules.Common
{
    /// <summary>
    /// The installation list's share dialog (InstallationTreeItem's share command opens it): shares the installation
    /// with another user's e-mail through the cloud (009's DesktopSyncService.UpdateMetaData) and closes; a refusal, or
    /// a cloud it can't reach, stays on the dialog as its Error.
    /// </summary>
    public class ShareInstallViewModel : ViewModelBase, IDialogViewModel
    {
        private readonly IMessenger messenger;
        private readonly LocationMetaData location;
        private readonly ApplicationService applicationService;
        private string error;

        public string Email { get; set; }
        public string Title => location.Title;
        public string Error
        {
            get { return error; }
            private set { error = value; RaisePropertyChanged(() => Error); }
        }
        public ICommand ShareCommand { get; }
        public ICommand CancelCommand { get; }

        public ShareInstallViewModel(IMessenger messenger, LocationMetaData location, ApplicationService applicationService)
        {
            this.messenger = messenger;
            this.location = location;
            this.applicationService = applicationService;
            ShareCommand = new RelayCommand(x => ShareAsync());
            CancelCommand = new RelayCommand(x => messenger.Send(new ConfirmationMessages.CloseDialogMessage()));
        }

        public async Task<bool> ShareAsync()
        {
            try
            {
                PersistenceResult<LocationMetaData> result = await applicationService.ShareLocationAsync(location, Email);
                Error = result.Status == PersistenceStatus.Successful ? null : result.Error;
            }
            catch (ApiException e)
            {
                Error = e.Message;
            }
            if (Error == null)
            {
                messenger.Send(new ConfirmationMessages.CloseDialogMessage());
            }
            return Error == null;
        }
    }
}
