/*
 * Wraps one diagnostics tree item for display. The title, the description text and whether a reset
 * button shows are read from the item's device diagnostics on every access. The reset command
 * starts the item's asynchronous reset without waiting for it. ConfirmResetAsync sends this view
 * model over the messenger and then waits for a stored callback to finish the confirmation.
 */
#region

using System;
using System.Threading.Tasks;
using System.Windows.Input;
using GalaSoft.MvvmLight.Messaging;
using Oblania.MockUp.Modules.Common;
using GalaSoft.MvvmLight;
#endregion

public class DiagnosticsItemViewModel : ViewModelBase, IViewModel
{
    #region Fields

    private ICommand _correctingDeviceCommand;

    private readonly IMessenger _messenger;

    /// <summary>
    /// Set by ConfirmResetAsync, and invoking it completes that call's pending task with
    /// Acknowledged. Each call replaces it, so only the most recent wait can be completed through
    /// this field.
    /// </summary>
    private Action _confirmationShownComplete;
    #endregion

    #region Constructors and Destructors

    public DiagnosticsItemViewModel(IMessenger messenger, DiagnosticsTreeItem treeItem)
    {
       
        _messenger = messenger;
        Item = treeItem;

        _correctingDeviceCommand = new RelayCommand(OnResetDeviceCommand);
       
    }

   

    public DiagnosticsTreeItem Item { get; }

    public string TitleString => Item.Device.Diagnostics.ShortDescription;

    public string AlertDescription => Item.Device.Diagnostics.LongDescription;

    public ICommand ResetDeviceCommand =>
        _correctingDeviceCommand; 

    /// <summary>
    /// True only for the WrongNumberOfLinears and LinearCantCommunicate alerts; any other alert
    /// value hides the button.
    /// </summary>
    public bool ShowResetButton => Item.Device.Diagnostics.Alert == Oblania.Controller.Controller.DiagAlerts.WrongNumberOfLinears ||
                                   Item.Device.Diagnostics.Alert ==
                                   Oblania.Controller.Controller.DiagAlerts.LinearCantCommunicate;
    #endregion
    #region Methods

    public async Task ClearDiagnosticsAsync()
    {
    }

    public async Task<ConfirmationResult> ConfirmResetAsync()
    {
        var task = new TaskCompletionSource<ConfirmationResult>();
        _confirmationShownComplete = () =>
        {
            // The guard lets the callback run more than once without SetResult throwing on a task
            // that is already completed.
            if (!task.Task.IsCompleted)
            {
                task.SetResult(ConfirmationResult.Acknowledged);
            }
        };

        // The callback is stored before the message is sent, so a receiver that invokes it
        // synchronously still completes the task awaited below.
        _messenger.Send(new MessageDefinitions.ViewModelMessage { ViewModel = this });

        return await task.Task;
    }

    /// <summary>
    /// async void: exceptions from ResetAsync are not seen by the command caller.
    /// </summary>
    private async void ResetDevice()
    {
        if (Item != null)
        {
            await Item.ResetAsync();
        }
    }

    private void OnResetDeviceCommand(object parameter)
    {
        // Control returns here at the first await inside ResetDevice, so the command does not wait
        // for the reset to finish.
        ResetDevice();
    }

    #endregion
}
