using System.Reflection;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using Oblania.MockUp.Common;
using Xunit;

namespace Oblania.Tests.Screens
{
    /// <summary>
    /// The common confirmation dialog (DestructiveConfirmationViewModel, what the factory's
    /// CreateDestructiveConfirmationAsync hands the delete and reset screens): ConfirmAsync shows it through the
    /// messenger, and its buttons resolve the answer and close it. The buttons' commands are WPF-dispatched
    /// (InitializeAsync makes them), which Mono can't load, so the test runs what each button runs.
    /// </summary>
    public class ConfirmationDialogTests
    {
        static void Press(DestructiveConfirmationViewModel dialog, string button)
        {
            typeof(DestructiveConfirmationViewModel).GetMethod(button, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dialog, null);
        }

        [Fact]
        public async Task The_confirm_button_answers_Confirmed_the_cancel_button_Cancelled_and_each_closes_the_dialog()
        {
            var messenger = new Messenger();
            int shown = 0, closed = 0;
            messenger.Register<ConfirmationMessages.ShowDialogMessage>(this, m => shown++);
            messenger.Register<ConfirmationMessages.CloseDialogMessage>(this, m => closed++);
            var dialog = new DestructiveConfirmationViewModel(messenger, "Are you sure?", "Remove it?", "Cancel", "Delete", false);

            Task<ConfirmationResult> answer = dialog.ConfirmAsync();
            Assert.Equal(1, shown);
            Assert.False(answer.IsCompleted);
            Press(dialog, "FireCancelConfirmationActionCallback");   // Button2, the confirm button
            Assert.Equal(ConfirmationResult.Confirmed, await answer);
            Assert.Equal(1, closed);

            answer = dialog.ConfirmAsync();
            Press(dialog, "FireConfirmationActionCallback");         // Button1, the cancel button
            Assert.Equal(ConfirmationResult.Cancelled, await answer);
            Assert.Equal(2, closed);
        }
    }
}
