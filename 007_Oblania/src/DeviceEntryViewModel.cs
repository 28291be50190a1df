/*
 * Wraps a Device entity as a list entry. The label starts from the device name, Rename writes
 * straight to the entity, and Refresh copies the entity's name back into DisplayName only when the
 * two differ.
 */
using System.Threading.Tasks;

using Device = Oblania.Data.Entities.Device;

using Oblania.MockUp.Modules.LampControl;



public class DeviceEntryViewModel : BaseEntryViewModel, IViewModel
{
	private readonly Device _device;
	public Device Device { get { return _device; } }

	public DeviceEntryViewModel(Device lamp)
		:base(false)
	{
		_device = lamp;
		displayLabel = lamp.Name;
	}

    public async Task RunAsync()
    {
    }

	public override void Refresh()
	{
		base.Refresh();

		if (_device.Name != DisplayName)
		{
			DisplayName = _device.Name;
		}
	}

    public override void Rename(string newName)
    {
        _device.Name = newName;
    }
}
