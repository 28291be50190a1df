/*
 * Holds the early and late times of one astro clamp window. Its setters keep early at or before
 * late, and they raise change notifications for data binding.
 */
using GalaSoft.MvvmLight;
using System;

namespace Oblania.MockUp.Modules.TimeTriggers
{
  public class AstroClampViewModel : ViewModelBase
  {
    private DateTime _timePickerEarly;
    private DateTime _timePickerLate;

    public AstroClampViewModel(DateTime early, DateTime late)
    {
      _timePickerEarly = early;
      _timePickerLate = late;
    }

    public DateTime TimePickerEarly
    {
      get
      {
        return _timePickerEarly;
      }
      set
      {
        _timePickerEarly = value;

        if(_timePickerEarly > _timePickerLate)
        {
          // Going through the setter also notifies the UI. For example, early 7:00 with late 6:00
          // makes late 7:00, and the late setter's check then fails, so the recursion stops.
          TimePickerLate = _timePickerEarly;
        }

        RaisePropertyChanged(() => TimePickerEarly);
      }
    }

    public DateTime TimePickerLate
    {
      get
      {
        return _timePickerLate;
      }
      set
      {
        _timePickerLate = value;

        if(_timePickerLate < _timePickerEarly)
        {
          TimePickerEarly = _timePickerLate;
        }

        RaisePropertyChanged(() => TimePickerLate);
      }
    }
  }
}
