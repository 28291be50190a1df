using System;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;

namespace Oblania.MockUp.Modules.TimeTriggers
{
  /// <summary>
  /// This view model is used by time trigger add/edit dialog to pick time in the manual assignment tab.
  /// </summary>
  public class ManualAssignmentViewModel : TimeTriggerViewModelBase
  {
    private IMessenger _messenger;
    private readonly ControlContext _controlContext;
    private string _wallClockTime;
    private KeypadButtonContext _buttonContext;

    /// <summary>
    /// Leaves the messenger and contexts null, so only Trigger-based members work on this instance.
    /// </summary>
    [Obsolete("This should not exist, tests need to be changed")]
    public ManualAssignmentViewModel(TimeTrigger trigger) : base(trigger)
    {
    }

    public ManualAssignmentViewModel(IMessenger messenger, IDialogService2 dialogService,
                    Location location, ControlContext controlContext, KeypadButtonContext buttonContext, TimeTrigger trigger)
      : base(messenger, controlContext, dialogService, location, buttonContext, trigger)
    {
      _buttonContext = buttonContext;
      _messenger = messenger;
      _controlContext = controlContext;

      // Writing the default back stores "12:00 PM" into the trigger, so it is never saved with no
      // manual time.
      if(trigger.ManualTime == null)
      {
        var time = WallClockTime;
        WallClockTime = time;
      }
    }

    /// Time that will be in the UI is read and written directly in the TimeTrigger entity
    /// itself
    public string WallClockTime
    {
      get
      {
        if(base.Trigger.ManualTime != null)
        {
          // The UI string is always derived from the entity; no copy is cached here.
          return MonthlyOptions.Format(base.Trigger.ManualTime);
        }

        return "12:00 PM";
      }
      set
      {
        base.Trigger.ManualTime = MonthlyOptions.Parse(value);
        RaisePropertyChanged(() => WallClockTime);
      }
    }
  }
}
