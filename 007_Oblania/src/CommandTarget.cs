using System;
using GalaSoft.MvvmLight;

/// <summary>
/// A modal dialog sent to the main window in a MessageDefinitions.CallbackMessage: the window sets
/// the callbacks the dialog runs when it succeeds or fails, then shows its view model.
/// </summary>
public abstract class CommandTarget
{
    public Action SuccessCallback { get; set; }
    public Action FailureCallback { get; set; }

    public abstract ViewModelBase GetViewModel();
}
