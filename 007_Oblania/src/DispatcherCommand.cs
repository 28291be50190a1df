using System;
using System.Windows.Input;
using System.Windows.Threading;

/// <summary>
/// Base class for commands that can ask for their execution state to be re-evaluated
/// on the dispatcher thread.
/// </summary>
public abstract class DispatcherCommand : ICommand
{
    /// <summary>
    /// Captured once at construction, so later raises are marshalled to this dispatcher from
    /// whatever thread they are called on.
    /// </summary>
    private readonly Dispatcher _currentDispatcher;

    /// <summary>
    /// When overridden in a derived class, defines the method that determines whether the command can execute in its current state.
    /// </summary>
    /// <param name="parameter">Data used by the command.  If the command does not require data to be passed, this object can be set to null.</param>
    /// <returns>true if this command can be executed; otherwise, false.</returns>
    public abstract bool CanExecute(object parameter);

    /// <summary>
    /// When overridden in a derived class, defines the method to be called when the command is invoked.
    /// </summary>
    /// <param name="parameter">Data used by the command.  If the command does not require data to be passed, this object can be set to null.</param>
    public abstract void Execute(object parameter);

    /// <summary>
    /// Instanties a new instance of the <see cref="DispatcherCommand"/> class
    /// applying the application's dispatcher, or else <see cref="Dispatcher.CurrentDispatcher"/>, to the command.
    /// </summary>
    protected DispatcherCommand()
    {
        // Prefers the application's UI dispatcher; without a running application, the dispatcher
        // of the constructing thread is used instead.
        if (System.Windows.Application.Current != null)
        {
            _currentDispatcher = System.Windows.Application.Current.Dispatcher;
        }
        else
        {
            _currentDispatcher = Dispatcher.CurrentDispatcher;
        }
    }

    /// <summary>
    /// Occurs when changes occur that affect whether or not the command should execute.
    /// </summary>
    public event EventHandler CanExecuteChanged
    {
        // Handlers are forwarded to CommandManager, which keeps them only weakly, so subscribers
        // must hold their own delegate reference.
        add { CommandManager.RequerySuggested += value; }
        remove { CommandManager.RequerySuggested -= value; }
    }

    /// <summary>
    /// Raises the can execute event to notify any listeners that they should re-evaulate
    /// whether or not to allow the command to be executed.
    /// </summary>
    protected virtual void RaiseCanExecuteChanged()
    {
        // InvalidateRequerySuggested must run on the dispatcher thread, so calls from other
        // threads are sent there first.
        if (!_currentDispatcher.CheckAccess())
        {
            // Invoke blocks the calling thread until the re-run on the dispatcher thread finishes.
            _currentDispatcher.Invoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(RaiseCanExecuteChanged));
            return;
        }

        CommandManager.InvalidateRequerySuggested();
    }
}
