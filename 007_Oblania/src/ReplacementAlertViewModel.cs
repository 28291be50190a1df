/*
 * A view model for an alert about a completed G2 replacement, with a fixed title and description.
 * AwaitConfirmationAsync stores an action that completes a task with Acknowledged. It then sends
 * this instance in a ViewModelMessage and waits until that action is called.
 */
using Oblania.Utils;

using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;

using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

public class ReplacementAlertViewModel : ViewModelBase, IViewModel {
    private readonly IMessenger messenger;
    private Action confirmAction = null;
    public string TitleString
    {
        get
        {
            return "G2 Replacement Successful";
        }
    }
    public string AlertDescription
    {
        get
        {
            return "At least one of your G2s was replaced. To use these G2s, you will need to publish.";
        }
    }

    private readonly string originalText = String.Empty;

    public ReplacementAlertViewModel(IMessenger messenger) {
        this.messenger = messenger;
    }

    /// <summary>
    /// Contains no work and completes at once.
    /// </summary>
    public async Task RunAsync()
    {
    }

    public async Task<ConfirmationResult> AwaitConfirmationAsync()
    {
        // The stored action completes the task once; this view model is
        // announced over the messenger before the result is awaited.
        var tcs = new TaskCompletionSource<ConfirmationResult>();

        confirmAction = () => {
            // TaskCompletionSource.SetResult throws if the task is already completed, so this
            // check lets the stored action run more than once.
            if (!tcs.Task.IsCompleted) {
                tcs.SetResult(ConfirmationResult.Acknowledged);
            }
        };
        MessageDefinitions.ViewModelMessage message = new MessageDefinitions.ViewModelMessage();
        message.ViewModel = this;
        messenger.Send<MessageDefinitions.ViewModelMessage>(message);

        return await tcs.Task;
    }
}
