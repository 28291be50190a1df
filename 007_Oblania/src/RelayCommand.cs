using System;

/// <summary>
/// custom command type
/// </summary>
public class RelayCommand : DispatcherCommand
{
    private readonly Predicate<object> _canExecute;
    private readonly Action<object> _execute;

    /// <summary>
    /// Initializes a new instance of the <see cref="RelayCommand"/> class.
    /// </summary>
    /// <param name="execute">Action to execute</param>
    public RelayCommand(Action<object> execute)
        : this(execute, null)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="RelayCommand"/> class.
    /// </summary>
    /// <param name="execute">Action to execute</param>
    /// <param name="canExecute">predicate to check if action is legal</param>
    public RelayCommand(Action<object> execute, Predicate<object> canExecute)
    {
        // The canExecute predicate may be null, meaning the command never gets disabled.
        this._execute = execute;
        this._canExecute = canExecute;
    }

    /// <summary>
    /// override to check if command can execute
    /// </summary>
    /// <param name="parameter">param to check</param>
    /// <returns>indication of legal nature of command</returns>
    public override bool CanExecute(object parameter)
    {
        // With no predicate the command is always enabled.
        return this._canExecute == null ? true : this._canExecute(parameter);
    }

    /// <summary>
    /// actully execute action specified in construction
    /// </summary>
    /// <param name="parameter">action arg</param>
    public override void Execute(object parameter)
    {
        // No null check on the action; a command built with a null action throws here rather than
        // at construction.
        this._execute(parameter);
    }
}
