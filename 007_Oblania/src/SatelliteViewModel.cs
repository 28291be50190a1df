/*
 * Presents a Satellite entity as a list entry: the constructor seeds the label from its name,
 * Rename writes a new name to the entity only, and Refresh copies the entity's name into
 * DisplayName when the two differ.
 */
using System.Threading.Tasks;
using Oblania.Data.Entities;
using Oblania.MockUp.Modules.LampControl;

public class SatelliteViewModel : BaseEntryViewModel, IViewModel
{
    private Satellite _Satellite;

    public Satellite Satellite => _Satellite;

    public SatelliteViewModel(Satellite satellite) : base(false)
    {
        _Satellite = satellite;
        displayLabel = satellite.Name;
    }

    public async Task ProcessAsync()
    {
        await Task.FromResult(0);
    }

    public override void Refresh()
    {
        base.Refresh();
        if (_Satellite.Name != DisplayName)
        {
            DisplayName = _Satellite.Name;
        }
    }

    public override void Rename(string name)
    {
        _Satellite.Name = name;
    }
}
