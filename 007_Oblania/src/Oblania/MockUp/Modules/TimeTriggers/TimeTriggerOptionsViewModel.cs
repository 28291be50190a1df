using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;
using KeypadButtonType = Oblania.Data.Entities.EnumKeypadButtonType;

namespace Oblania.MockUp.Modules.TimeTriggers
{
  /// <summary>
  /// This view model is used to handle time trigger options, ie options for floating dusk dawn, sunrise/set etc. 
  /// </summary>
  public class TimeTriggerOptionsViewModel : ViewModelBase, IViewModel, IDialogViewModel
  {
    private string _titleString;
    private string _messageString;
    private string _okButtonName;
    private Action _closeViewAction;
    private ICommand _okCommand;
    private readonly IMessenger _messenger;
    private ObservableCollection<Keypad> _availableKeypads;
    private Keypad _selectedKeypad;
    private AstroClampViewModel _astroClampSunriseVM;
    private AstroClampViewModel _astroClampSunsetVM;
    private bool _astroClampsAreVisible;
    private ViewModelBase _assignmentViewModel;
    private TimeTriggerEntry _timeTriggerEntry;

    public string MessageString
    {
      get
      {
        return _messageString;
      }
      set
      {
        _messageString = value;
      }
    }

    public string TitleString
    {
      get
      {
        return _titleString;
      }

      set
      {
        _titleString = value;
      }
    }

    public string OkButtonName
    {
      get
      {
        return _okButtonName;
      }

      set
      {
        _okButtonName = value;
      }
    }

    /// <summary>
    /// If this building is ok with not using photosensor to overwrite dim trigger groups, this
    /// portion of the UI will be visible.
    /// </summary>
    public bool SupportsPlayContentOptions
    {  
      get
      {
        // Location must be non-null; this is read by several bound properties.
        return LocationRules.OkWithPlayContentWithoutPhotosensor(TimeTriggerEntry.Location);
      }
    }

    public ViewModelBase AssignmentViewModel
    {
      get
      {
        return _assignmentViewModel;
      }
      set
      {
        _assignmentViewModel = value;
      }
    }

    public string ToolTipMessage
    {
      get
      {
        if(SupportsPlayContentOptions)
        {
          return "Photosensor needs to be controlling intensity of the same groups to ensure desired lamp operation.";
        }
        else
        {
          return "A firmware update is required to use this feature.";
        }
      }
    }

    public TimeTriggerEntry TimeTriggerEntry
    {
      get
      {
        return _timeTriggerEntry;
      }
      set
      {
        _timeTriggerEntry = value;
      }
    }

    public ICommand OkCommand
    {
      get
      {
        return _okCommand;
      }
    }

    /// <summary>
    /// Keypad(s) whose door button can be used to trigger this event.
    /// </summary>
    public ObservableCollection<Keypad> AvailableKeypads
    {
      get
      {
        return _availableKeypads;
      }
      set
      {
        _availableKeypads = value;
      }
    }

    /// <summary>
    /// Keypad whose door button is linked to this trigger.
    /// </summary>
    public Keypad SelectedKeypad
    {
      get
      {
        return _selectedKeypad;
      }
      set
      {
        _selectedKeypad = value;
        TimeTriggerEntry.BuildingCodeLinkedKeypad = _selectedKeypad;
      }
    }

    public AstroClampViewModel AstroClampSunriseVM
    {
      get
      {
        return _astroClampSunriseVM;
      }
      set
      {
        _astroClampSunriseVM = value;
        RaisePropertyChanged(() => AstroClampSunriseVM);
      }
    }

    public AstroClampViewModel AstroClampSunsetVM
    {
      get
      {
        return _astroClampSunsetVM;
      }
      set
      {
        _astroClampSunsetVM = value;
        RaisePropertyChanged(() => AstroClampSunsetVM);
      }
    }

    public bool AstroClampsAreVisible
    {
      get
      {
        return _astroClampsAreVisible;
      }
      set
      {
        _astroClampsAreVisible = value;
        RaisePropertyChanged(() => AstroClampsAreVisible);
      }
    }

    public bool ShowKeypadList
    {
      get
      {
        // Shown when the location rule fails, or when a keypad is already linked so that link
        // stays visible.
        return (!LocationRules.OkWithPlayContentWithoutPhotosensor(TimeTriggerEntry.Location) ||
          (TimeTriggerEntry.BuildingCodeLinkedKeypad != null));
      }
    }

    public bool ShowPhotosensorDialog
    {
      get
      {
        return !LocationRules.OkWithPlayContentWithoutPhotosensor(TimeTriggerEntry.Location);
      }
    }

    public string LinkedKeypadMessage
    {
      get
      {
        string message;
        if(ShowKeypadList)
        {
          message = "Enable auto-off timeclock linked to a keypad";
        }
        else
        {
          message = "Enable auto-off timeclock linked to keypads";
        }

        return message;
      }
    }

    public TimeTriggerOptionsViewModel(TimeTriggerEntry timeTriggerEntry, EmptyViewModel assignmentVM, IMessenger messenger)
    {
      _titleString = string.Empty;
      _messageString = string.Empty;
      _okButtonName = string.Empty;
      TimeTriggerEntry = timeTriggerEntry;
      _messenger = messenger;
      // The as-cast yields null when assignmentVM is not a TimeTriggerAssignmentsViewModel.
      AssignmentViewModel = assignmentVM as TimeTriggerAssignmentsViewModel;
      TitleString = "More Options";
      OkButtonName = "OK";


      AvailableKeypads = new ObservableCollection<Keypad>();

      // Only provisioned, physical primary or independent keypads with at least one door button
      // can be linked.
      foreach(Keypad keypad in TimeTriggerEntry.Location.Keypads.Where(
        kp => kp.IsProvisioned && !kp.IsVirtual && (kp.LinkState == Keypad.KeypadLinkState.Primary || kp.LinkState == Keypad.KeypadLinkState.Independent)
        && kp.Buttons.Where(but => but.ButtonType == KeypadButtonType.Door).Any()))
      {
        AvailableKeypads.Add(keypad);
      }

      // Going through the setter writes the same keypad back to the entry, leaving the stored link
      // unchanged.
      SelectedKeypad = TimeTriggerEntry.BuildingCodeLinkedKeypad;
      AstroClampsAreVisible = LocationRules.OkWithClampForTimerTriggers(timeTriggerEntry.Location);

      // In the case where the clamps are set but the building does not support clamps, reset the clamps
      if(!AstroClampsAreVisible)   // Not supported
      {
        timeTriggerEntry.ClampSunriseEnable = false;
        timeTriggerEntry.ClampSunsetEnable = false;
      }

      // The pickers start from the saved windows; an inverted saved pair is kept until a picker
      // changes.
      AstroClampSunriseVM = new AstroClampViewModel(timeTriggerEntry.ClampSunriseMin, timeTriggerEntry.ClampSunriseMax);
      AstroClampSunsetVM = new AstroClampViewModel(timeTriggerEntry.ClampSunsetMin, timeTriggerEntry.ClampSunsetMax);
    }

    /// <summary>
    /// Sends this view model to be shown and waits until the OK button is pressed.
    /// </summary>
    public async Task<ConfirmationResult> WaitForSaveAsync()
    {
      var tcs = new TaskCompletionSource<ConfirmationResult>();

      _closeViewAction = () =>
        {
          // Guards against a second OK press: SetResult on a completed task throws.
          if(!tcs.Task.IsCompleted)
            tcs.SetResult(ConfirmationResult.Acknowledged);
        };

      _messenger.Send(new MessageDefinitions.ViewModelMessage { ViewModel = this });

      // Completes only on OK; closing the dialog another way leaves this awaiting.
      var result = await tcs.Task;
      return result;
    }

    private void OkButtonPressAtView()
    {
      // Save the clamp end points - if not enabled, then these campe endpoints will be not be used in
      // runtime of the system.
      TimeTriggerEntry.ClampSunriseMin = AstroClampSunriseVM.TimePickerEarly;
      // Values are copied back only on OK, so edits are discarded if OK is never pressed.
      TimeTriggerEntry.ClampSunriseMax = AstroClampSunriseVM.TimePickerLate;
      TimeTriggerEntry.ClampSunsetMin = AstroClampSunsetVM.TimePickerEarly;
      TimeTriggerEntry.ClampSunsetMax = AstroClampSunsetVM.TimePickerLate;

      if(_closeViewAction != null)
      {
        _closeViewAction();
      }
    }

    /// <summary>
    /// This method is invoked before the trigger dialog shows up for the first time and
    /// sets up the OK command.
    /// </summary>
    public async Task InitializeOkCommandAsync()
    {
      // OkCommand is null until this runs, so it must be called before the view binds.
      _okCommand = new RelayCommand(parameter => OkButtonPressAtView());
    }
  }
}
