namespace Oblania.MockUp.Modules.LampControl
{
    /// <summary>
    /// Marks the lamp control screens whose views carry a colour director (the lamp screen, the
    /// director itself, a group entry). It has no members.
    /// </summary>
    public interface IColorDirectorViewModel
    {
    }
}
