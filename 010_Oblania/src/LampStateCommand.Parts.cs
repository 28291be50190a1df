/// <summary>
/// A lamp state command's state (a LightSettings) part by part, as the scene step
/// builders (008's DeviceMessageBuilder) set them: chromaticity, brightness, white level, power. A
/// command stands for its state where a step takes a LightSettings.
/// </summary>
public partial class LampStateCommand
{
    public Coordinates Chromaticity { get { return State.Chromaticity; } set { State.Chromaticity = value; } }

    public Brightness Brightness { get { return new Brightness(State.Brightness.Value); } set { State.Brightness = new ShortData(value.Level); } }

    public ShortValue WhiteLevel { get { return State.WhiteLevel; } set { State.WhiteLevel = value; } }

    public PowerStateRecord Power { get { return State.Power; } set { State.Power = value; } }

    public static implicit operator LightSettings(LampStateCommand command)
    {
        return command == null ? null : command.State;
    }
}
