using Oblania.Data.Entities;

namespace Oblania.Data
{
    /// <summary>
    /// The order of members fixes their numeric values. Reordering them changes the meaning of any
    /// value already persisted as a number.
    /// </summary>
    public enum GroupType
    {
        Emitter, // can be a TW Emitter or RGBW Emitter
        Port, // access it through configuration panel
        DMXOut, // DMX Out channel
        Dimmer, // 0-10V
        Control,
        // 007's detail screen: a standard group is a user's control group (only those are taken out of the
        // satellites' analog I/O targets when removed).
        Standard = Control,
        // 007's keypad screen: a group of no known kind, taken off the screen's list with the DMX, port and dimmer
        // groups (no member of that meaning above).
        Unknown = 5,
        // 008's satellite publish: a DMX input's or an analog input's target, a group (of emitters) or
        // an analog output (a port), and a DMX input whose light target is an analog output; a master
        // group's members (LocalAddressPublisher): a group of outputs, an analog output, a DMX fixture.
        Group = Emitter,
        AnalogIoConfiguration = Port,
        Light = Port,
        OutputGroup = Emitter,
        AnalogIoGroup = Port,
        DmxFixtureGroup = DMXOut
    }

    /// <summary>
    /// Anything that can be the target of light content. GroupType is read-only, so the kind is
    /// fixed by the implementing type.
    /// </summary>
    public interface IContentTarget : IUpdatableItem
    {
        string Name { get; set; }
        GroupType GroupType { get; }
        Location Location { get; set; }
    }

    public interface IGroup : IUpdatableItem
    {
        string Name { get; set; }
    }
}
