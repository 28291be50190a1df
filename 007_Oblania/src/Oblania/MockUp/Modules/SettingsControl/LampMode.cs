using Oblania.Data.Entities;

namespace Oblania.MockUp.Modules.SettingsControl
{
    /// <summary>
    /// The line voltage setting's four choices (TriacModeOption takes a lamp's TriacType): the modes a lamp can be
    /// set to, in TriacType's order; NotSupported is what a lamp reports, not a choice.
    /// </summary>
    internal static class LampMode
    {
        public const TriacType PirMode1 = TriacType.AutoDetect;
        public const TriacType PirMode2 = TriacType.ForwardPhase;
        public const TriacType PirMode3a = TriacType.ReversePhase;
        public const TriacType PirMode3b = TriacType.NoDimmer;
    }
}
