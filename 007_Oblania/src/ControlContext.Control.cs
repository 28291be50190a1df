using System;
using E = Oblania.Data.Entities;

/// <summary>What the scene editor asks of the lighting connection.</summary>
public partial interface ControlContext
{
    /// <summary>The scene player the scene editor fades groups with (the one tpyhovgdpw gives).</summary>
    ContentTargetProvider TheOpenSessionAPI { get; }

    /// <summary>Raised when a light content pattern is applied; the scene editor stages it.</summary>
    event Action<E.LightContent> LightContentPatternApplied;

    /// <summary>Raised when a light content scene is applied; the scene editor saves it into the selected state.</summary>
    event Action LightContentSceneApplied;
}
