using System.Threading.Tasks;
using E = Oblania.Data.Entities;

/// <summary>The scene editor's on/off of a group through the connection's light calls.</summary>
public partial interface IIdentifyLight
{
    /// <summary>Sets the group's lamps to the intensity, on or off, with the fade and the retries the caller gives.</summary>
    Task SetGroupLevelAsync(E.Group group, double intensity, bool isOn, bool acknowledge, int fadeTime, uint retries);
}
