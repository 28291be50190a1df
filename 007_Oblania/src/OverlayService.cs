using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;
using Oblania.MockUp.Common;

/// <summary>
/// service base implmenation (ok, its a viewmodel guide, but its common.
/// </summary>
public class OverlayService
{
    private IMessenger context;
    private IDialogService2 status;

    /// <summary>
    /// Initializes a new instance of the <see cref="OverlayService"/> class.
    /// </summary>
    public OverlayService()
    {
        // Both dependencies come from the default SimpleIoc container, so they must be registered
        // before any instance is constructed.
        this.context = GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<IMessenger>();
        this.status = GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<IDialogService2>();
    }

    /// <summary>
    /// show a progress message with a specific css tag
    /// </summary>
    /// <param name="type">css tag</param>
    /// <param name="message">text to show with tag</param>
    /// <returns>async task</returns>
    public async Task ShowWaitOverlayAsync(string type, string message)
    {
        WaitMessageViewModel vm = await this.status.CreateWaitMessageAsync(type, message);

        this.context.Send(new MessageDefinitions.ViewModelMessage() { ViewModel = vm });
        // The busy cursor stays until EndOperation clears it; every wait overlay must be paired
        // with EndOperation.
        Mouse.OverrideCursor = Cursors.Wait;
        // Keeps the wait overlay up for at least half a second before the caller continues, so it
        // is seen even for quick operations.
        await Task.Delay(500);
    }

    /// <summary>
    /// Stop showing the progress dialog.
    /// </summary>
    public void EndOperation()
    {
        this.context.Send(new MessageDefinitions.FlagMessage());
        Mouse.OverrideCursor = null;
    }

    /// <summary>
    /// Show a general error dialog
    /// </summary>
    /// <param name="type">css type</param>
    /// <param name="message">text to show</param>
    /// <param name="context">error context, e.g. 'Importing'</param>
    /// <returns>async task</returns>
    public async Task ShowErrorAsync(string type, string message, string context)
    {
        GeneralErrorViewModel vm = await this.status.CreateGeneralErrorAsync(type, message, context);

        this.context.Send(new MessageDefinitions.ViewModelMessage() { ViewModel = vm });
    }

    /// <summary>
    /// Show a success message on the statis bar
    /// </summary>
    /// <param name="type">css type</param>
    /// <param name="message">text to show</param>
    /// <param name="onClose">action to perform when done</param>
    /// <returns>async task</returns>
    public async Task ShowSuccessAsync(string type, string message, string context, Action onClose = null)
    {
        // With no callback given, closing the success dialog sends the same FlagMessage that
        // EndOperation uses.
        if (onClose == null)
        {
            onClose = this.MessageBoxCallback;
        }

        GeneralSuccessViewModel vm = await this.status.CreateGeneralSuccessAsync(type, message, context, onClose);

        this.context.Send(new MessageDefinitions.ViewModelMessage() { ViewModel = vm });
    }

    /// <summary>
    /// show an operation error (with items!)
    /// </summary>
    /// <param name="type">css tag</param>
    /// <param name="message">text to show with tag</param>
    /// <param name="items">error items</param>
    /// <returns>response</returns>
    public async Task<ConfirmationResult> RunOperationAsync(string type, string message, string context, string items, string packId)
    {
        OperationErrorViewModel vm = await this.status.CreateOperationErrorAsync(type, message, context);
        var returnValue = await vm.AwaitOperationAsync();
        // Runs only after the user has answered, so the overlay is dismissed before the choice is
        // returned to the caller.
        this.context.Send(new MessageDefinitions.FlagMessage());
        return returnValue;
    }

    /// <summary>
    /// A question with two answers (the hub IP option's "Proceed" and "Cancel"): the first answer is Acknowledged.
    /// </summary>
    public async Task<ConfirmationResult> ShowConfirmationAsync(string type, string message, string context, string first, string second)
    {
        OperationErrorViewModel vm = await this.status.CreateOperationErrorAsync(type, message, context, first, second);
        var returnValue = await vm.AwaitOperationAsync();
        this.context.Send(new MessageDefinitions.FlagMessage());
        return returnValue;
    }

    /// <summary>A message with its title, closed with OK, as the success message shows it.</summary>
    public Task ShowMessageAsync(string type, string message, string context)
    {
        return ShowSuccessAsync(type, message, context);
    }

    public async Task ShowSceneLimitAsync(Location location)
    {
        string text = "You cannot add additional scenes.  120 is the maximum allowed in a single installation.";
        // Reaching here means one of the two limits was hit; fewer than 120 scenes means the
        // 80-scene cap for installations with over 256 groups applied instead.
        if (location.Scenes.Count() < 120)
        {
            text = "You cannot add additional scenes.  80 is the maximum allowed when an installation has over 256 groups.";
        }

        // Unlike the other dialogs, this one is confirmed here directly instead of being sent
        // through the messenger.
        var response = new GeneralErrorViewModel(context, "Stop!", "Too many Scenes", text);
        await response.InitializeAsync();
        await response.ConfirmAsync();
    }

    public async Task ShowGroupLimitAsync(Location location)
    {
        string text = "You cannot add additional groups.  512 is the maximum allowed in a single installation.";
        // Fewer than 512 groups means the 256-group cap for installations with over 80 scenes
        // applied, not the absolute limit.
        if (location.Groups.Count() < 512)
        {
            text = "You cannot add additional groups.  256 is the maximum allowed when an installation has over 80 scenes.";
        }

        var response = new GeneralErrorViewModel(context, "Stop!", "Too many Groups", text);
        await response.InitializeAsync();
        await response.ConfirmAsync();
    }

    private void MessageBoxCallback()
    {
        this.context.Send(new MessageDefinitions.FlagMessage());
    }
}

public partial interface IDialogService2
{
    Task<WaitMessageViewModel> CreateWaitMessageAsync(string title, string message);
    Task<GeneralErrorViewModel> CreateGeneralErrorAsync(string title, string contextLine1, string contextLine2);
    Task<GeneralSuccessViewModel> CreateGeneralSuccessAsync(string title, string contextLine1, string contextLine2, Action action);
    Task<OperationErrorViewModel> CreateOperationErrorAsync(string title, string contextLine1, string contextLine2, string cancelContent = "CANCEL", string againContent = "TRY AGAIN");
}
