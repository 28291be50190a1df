using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using Oblania.MockUp.Common;
using Xunit;

namespace Oblania.Tests.Screens
{
    /// <summary>
    /// The common confirmation dialog (DestructiveConfirmationViewModel, as the factory's
    /// CreateDestructiveConfirmationAsync hands it to the delete and reset screens): ConfirmAsync shows it as the main
    /// window's modal content, and its buttons resolve the answer and close it. The other screens' tests answer their
    /// dialogs through the main window the same way (MainWindow, Shown, Closed).
    /// </summary>
    public class ConfirmationDialogTests
    {
        /// <summary>The main window's view model over the program's messenger, whose receiver shows the dialogs.</summary>
        internal static InstallationSyncViewModel MainWindow(IMessenger messenger)
        {
            return new InstallationSyncViewModel(messenger, null, null, null);
        }

        /// <summary>The dialog the main window shows, once it is shown.</summary>
        internal static T Shown<T>(InstallationSyncViewModel main) where T : class
        {
            Assert.True(SpinWait.SpinUntil(() => main.IsModal && main.ModalContent is T, 30000), typeof(T).Name + " not shown");
            return main.ModalContent as T;
        }

        internal static void Closed(InstallationSyncViewModel main)
        {
            Assert.True(SpinWait.SpinUntil(() => !main.IsModal && main.ModalContent == null, 30000), "the dialog stays open");
        }

        [Fact]
        public async Task The_confirm_button_answers_Confirmed_the_cancel_button_Cancelled_and_each_closes_the_dialog()
        {
            var messenger = new Messenger();
            InstallationSyncViewModel main = MainWindow(messenger);
            DestructiveConfirmationViewModel dialog = await new ViewModelFactory(null, null, messenger, null, null, null, null)
                .CreateDestructiveConfirmationAsync("Are you sure?", "Remove it?", "Cancel", "Delete", false);

            Task<ConfirmationResult> answer = dialog.ConfirmAsync();
            Assert.Same(dialog, Shown<DestructiveConfirmationViewModel>(main));
            Assert.False(answer.IsCompleted);
            dialog.Button2Command.Execute(null);
            Assert.Equal(ConfirmationResult.Confirmed, await answer);
            Closed(main);

            answer = dialog.ConfirmAsync();
            Shown<DestructiveConfirmationViewModel>(main).Button1Command.Execute(null);
            Assert.Equal(ConfirmationResult.Cancelled, await answer);
            Closed(main);
        }
    }
}
