/*
 * Wraps a Device for a selectable list and ties selection to the device's identify light. Setting
 * IsSelected raises the change, starts or stops the light through the app API without waiting, and
 * then fires StateChanged. SetSelected changes selection without starting the light or firing
 * StateChanged. IdentifyFailed records a failed light request, and CurrentState is produced by the
 * supplied delegate on each read.
 */
using System;
using System.Collections.Generic;
using Oblania.Data.Entities;

public class DeviceItem : GalaSoft.MvvmLight.ViewModelBase
{
    /// <summary>
    /// Listeners are invoked after every IsSelected assignment, even one that does not change the
    /// value.
    /// </summary>
    public Action StateChanged;

    public Device Device => _device;

    public bool IsSelected
    {
        get => _isSelected;
        set
        {
            _isSelected = value;
            RaisePropertyChanged(() => IsSelected);
            if (_isSelected)
                LightOn();
            else
                LightOff();
            OnIsSelectedChanged();
        }
    }

    public bool IdentifyFailed
    {
        get => _identifyFailed;
        set
        {
            _identifyFailed = value;
            RaisePropertyChanged(() => IdentifyFailed);
        }
    }

    public virtual string Name => _device.Name;
    /// <summary>
    /// Recomputed by the delegate on every read; Refresh announces it so bound views read it again.
    /// </summary>
    public IEnumerable<string> CurrentState => _stateV2Func(_device);

    private readonly Func<Device, IEnumerable<string>> _stateV2Func;
    private readonly AppContext _appContext;
    private Device _device;
    private bool _isSelected;
    private bool _identifyFailed;

    public DeviceItem(Device device, Func<Device, IEnumerable<string>> stateV2Func, AppContext appContext)
    {
        _device = device;
        _stateV2Func = stateV2Func;
        _appContext = appContext;
        IdentifyFailed = false;
    }

    public virtual void Refresh()
    {
        RaisePropertyChanged(() => Device);
        RaisePropertyChanged(() => IsSelected);
        RaisePropertyChanged(() => Name);
        RaisePropertyChanged(() => CurrentState);
    }

    /// <summary>
    /// Sets selection quietly: clearing it turns the light off, but selecting never turns it on.
    /// </summary>
    public void SetSelected(bool value)
    {
        _isSelected = value;
        IdentifyFailed = false;
        RaisePropertyChanged(() => IsSelected);
        if (!IsSelected)
            LightOff();
    }

    private async void LightOn()
    {
        // Asks the device to flash for 30; a false result or an exception marks the failure.
        try
        {
            var success = await _appContext.Api.SetIdentityLightAsync(_device, 30, null);
            if (!success)
                IdentifyFailed = true;
        }
        catch (Exception)
        {
            IdentifyFailed = true;
        }
    }

    private async void LightOff()
    {
        // Cleared first so a previous failure does not outlive the deselection.
        IdentifyFailed = false;
        try
        {
            await _appContext.Api.ResetIdentityLightAsync(_device);
        }
        catch (Exception)
        {
            // A device that cannot be reached stops its light when the 30 seconds of LightOn end.
        }
    }

    private void OnIsSelectedChanged()
    {
        StateChanged?.Invoke();
    }
}
