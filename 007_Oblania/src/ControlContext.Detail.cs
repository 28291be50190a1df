/// <summary>The detail screen's remote switch hands the control screens its lamp service.</summary>
public partial interface ControlContext
{
    ILightControl LightingService { get; set; }
}
