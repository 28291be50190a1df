using System.Collections.Generic;
using Oblania.Data.Entities;

/// <summary>
/// One choice of a device setting (IP mode, emergency mode, API authentication, broadcast ack, restore state, line
/// voltage). Each kind keeps its number under its own name; the option lists read it as Value, AckValue or
/// SelectionValue.
/// </summary>
public abstract class SettingOption
{
    public abstract int Value { get; }

    public int AckValue => Value;

    public int SelectionValue => Value;
}

/// <summary>
/// A setting of the device settings screen (DeviceSettingsViewModel lists them per sidebar mode).
/// </summary>
public interface IOptionViewModel
{
    IEnumerable<SettingOption> Options { get; set; }

    SettingOption SelectedOption { get; set; }

    bool IsVisible { get; set; }

    void Refresh();

    /// <summary>
    /// The device's current value of this setting, as its row in the device list shows it.
    /// </summary>
    string GetCurrentValueAsJson(Device device);
}
