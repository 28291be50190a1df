using System;
using Oblania.Data.Entities;

/// <summary>
/// Keypad lighting that exposes change events and ignores group changes.
/// </summary>
public class LightContentNotifier : IKeypadLighting
{
    /// <summary>
    /// Occurs when light content changes.
    /// </summary>
    public event Action<LightContent> LightContentChanged;

    /// <summary>
    /// Occurs when the light content of a group changes.
    /// </summary>
    public event Action<Group, LightContent> GroupLightContentChanged;

    /// <summary>
    /// Called when a group changes; does nothing.
    /// </summary>
    /// <param name="group">The group.</param>
    public void OnGroupChanged(Group group)
    {
    }
}
