namespace Oblania.MockUp.Modules.LampControl
{
    /// <summary>
    /// The control screen's tabs (ControlViewModel.CurrentMode): which module its RefreshCurrentModeAsync activates.
    /// </summary>
    public enum ControlMode
    {
        LampControl,
        KeypadControl,
        IntegrationControl,
        TimeTriggerControl,
        SceneBuilder,
        ControlGroups
    }
}
