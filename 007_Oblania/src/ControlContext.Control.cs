using System;
using E = Oblania.Data.Entities;

/// <summary>What the scene and time trigger editors ask of the lighting connection (LightingViewModel's
/// SceneLighting, GroupLighting and KeypadLighting).</summary>
public partial interface ControlContext
{
    /// <summary>The scene player the scene editor fades groups with (the one SceneLighting gives).</summary>
    ContentTargetProvider TheOpenSessionAPI { get; }

    /// <summary>The dimming curves of the light content the time trigger editor assigns.</summary>
    DimmingCurveManager GroupLighting { get; }

    /// <summary>The keypads' lighting the time trigger editor assigns.</summary>
    IKeypadLighting KeypadLighting { get; }

    /// <summary>Raised when a light content pattern is applied; the scene editor stages it.</summary>
    event Action<E.LightContent> LightContentPatternApplied;

    /// <summary>Raised when a light content scene is applied; the scene editor saves it into the selected state.</summary>
    event Action LightContentSceneApplied;
}
