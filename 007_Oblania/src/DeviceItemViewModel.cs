using Oblania.Data.Entities;
using Oblania.MockUp.Modules.Common;
using GalaSoft.MvvmLight;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using System.Windows.Input;
using System.Diagnostics;

public class DeviceItemViewModel : ViewModelBase, IViewModel
{
    private readonly string NOHUBNAME = string.Empty;
    /// <summary>
    /// Holds the core object of this view model.
    /// </summary>
    private readonly DeviceTreeItem _item;

    /// <summary>
    /// Holds the groups for this device.
    /// </summary>
    private IEnumerable<Group> _groups;

    /// <summary>
    /// Holds the command to execute on mouse clicks.
    /// </summary>
    private ICommand _identifyCommand;

    /// <summary>
    /// Holds the Messenger to Senc messages to subscribes.
    /// </summary>
    private readonly IMessenger _messenger;

    /// <summary>
    /// Holds the action that answers the pending request.
    /// </summary>
    private Action _onIdentificationFinished;

    /// <summary>
    /// Does nothing.
    /// </summary>
    [DebuggerStepThrough]
    public async Task ProcessAsync()
    {
    }

    /// <summary>
    /// Returns the core object.
    /// </summary>
    public DeviceTreeItem Item
    {
        get
        {
            return _item;
        }
    }



    public string TitleString
    {
        get
        {
            return Item.DisplayName;
        }
    }

    public bool ShowHubName
    {
        get
        {
            // Shows the hub name only when the device has a location that can take several panels;
            // a missing device or location hides it.
            if (Item.Device != null
                && Item.Device.Location != null
                &&  Item.Device.Location.IsMultipanCapable)
            {
                return true;
            }

            return false;
        }
    }
    public bool ShowGroups
    {
        get
        {
            if(Item.Device != null)
            {
                // Keypads never show groups, nor does a satellite with no emitter groups; every
                // other device shows them, even with an empty set.
                if(Item.Device is Keypad || ((Item.Device as Satellite) != null && (Item.Device as Satellite).AllEmitterGroups.Count() < 1))
                {
                    return false;
                }
                return true;
            }

            return false;
        }
    }

    public string HubName
    {
        get
        {
            if (Item.Device != null)
            {
                var network = Item.Device.Network;
                // Picks the first provisioned SatelliteCloud on the device's network, so with
                // several such hubs the one shown depends on list order.
                var hub = network.Devices.Where(d => d.IsProvisioned && d is SatelliteCloud).FirstOrDefault();
                if (hub != null)
                {
                    return hub.Name;
                }
            }


            // An empty string stands for no hub, both when there is no device and when none is
            // provisioned.
            return "";

        }



    }

    /// <summary>
    /// Returns the groups this device belongs to.
    /// </summary>
    public IEnumerable<Group> Groups
    {
        get
        {
            return _groups;
        }
    }

    /// <summary>
    /// Returns the identify (e.g. MouseDown) command.
    /// </summary>
    public ICommand IdentifyCommand
    {
        get
        {
            return _identifyCommand;
        }
    }



    /// <summary>
    /// Creates a new instance.
    /// </summary>
    /// <param name="messenger">Holds a messenger message bus.</param>
    /// <param name="item">Holds the core object for this view model.</param>
    public DeviceItemViewModel(IMessenger messenger, DeviceTreeItem item)
    {
        _messenger = messenger;
        _item = item;
        // Copying into a HashSet drops duplicate groups and fixes the set at construction, so
        // later changes to the device's groups are not seen.
        if(item.Device is Lamp)
        {
            _groups = new HashSet<Group>((item.Device as Lamp).AllEmitterGroups);
        }
        else if(item.Device is Satellite)
        {
            _groups = new HashSet<Group>((item.Device as Satellite).AllEmitterGroups);
        }
        else
        {
            // Devices that are neither lamps nor satellites get an empty set, so Groups is never
            // null.
            _groups = new HashSet<Group>();
        }
        _identifyCommand = new RelayCommand(o => Identify());
    }

    /// <summary>
    /// Sends a request and waits for its response.
    /// </summary>
    [DebuggerStepThrough]
    public async Task<ConfirmationResult> RequestResponseAsync()
    {
        var result = new TaskCompletionSource<ConfirmationResult>();


        // The check keeps a second call of the finishing action from throwing, since a
        // TaskCompletionSource can be completed only once.
        _onIdentificationFinished = () =>
        {
            if (!result.Task.IsCompleted)
            {
                result.SetResult(ConfirmationResult.Acknowledged);
            }
        };
       // The action is stored before the message goes out, so a subscriber that answers at once
       // still finds it in place.
       _messenger.Send(new MessageDefinitions.ViewModelMessage { ViewModel = this });


        // Waits until the finishing action runs; a new call replaces the stored action, so the
        // earlier request's task can no longer be completed.
        return await result.Task;
    }

    /// <summary>
    /// Identifies the selected device.
    /// </summary>
    private void Identify()
    {
        if (_item != null)
        {
            // Passes false to RunIdentify on the core item.
            _item.RunIdentify(false);
        }
    }
}
