/*
 * Holds one default button name and a command that removes it. Running the command raises
 * RemoveRequested with this item, and the subscribed owner takes it out of its list.
 */
using System;
using System.Windows.Input;
using GalaSoft.MvvmLight;

public class DefaultButtonItem: ViewModelBase
{
    private string _buttonName;
    private ICommand removeCommand;

    public event Action<DefaultButtonItem> RemoveRequested;

    public string ButtonName
    {
        get { return _buttonName; }
    }

    public ICommand RemoveCommand
    {
        get { return removeCommand; }
    }

    public DefaultButtonItem(string name)
    {
        _buttonName = name;

        removeCommand = new RelayCommand((obj) => RemoveAction());
    }

    private void RemoveAction()
    {
        // The handler is read into a local once, so an unsubscribe between the null check and the
        // call cannot leave a null delegate.
        Action<DefaultButtonItem> handler = RemoveRequested;

        if (handler != null)
            handler(this);
    }
}
