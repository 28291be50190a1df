/*
 * Wraps a time trigger entity as a list entry whose command, when executed, raises Triggered with
 * this instance. The label comes from the entity's name, and Refresh copies that name into
 * DisplayName on every call.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

using Oblania.MockUp.Modules.LampControl;

using TimeTriggerEntry = Oblania.Data.Entities.TimeTriggerEntry;



public class TimeTriggerEntryViewModel : BaseEntryViewModel, IViewModel
{
	private readonly TimeTriggerEntry _timeTriggerEntry;
	
	public TimeTriggerEntry TimeTriggerEntry { get { return _timeTriggerEntry; } }

	private readonly ICommand _notificationCommand;

	public ICommand Command { get { return _notificationCommand; } }
	
    public event Action<TimeTriggerEntryViewModel> Triggered;
	

    private void OnTriggered (TimeTriggerEntryViewModel sender)
    {
		// Copying the delegate first keeps a handler removed on another thread from nulling it
		// between the check and the call.
		Action<TimeTriggerEntryViewModel> handler = this.Triggered;
		if (handler != null)
			handler(sender);
    }
			
	public TimeTriggerEntryViewModel (TimeTriggerEntry timeTriggerEntry)
		: base(true)
	{
		_timeTriggerEntry = timeTriggerEntry;
		displayLabel = timeTriggerEntry.Name;

		_notificationCommand = new RelayCommand(x => OnNotified(), x => CanNotify());
	}
	
	public async Task RunAsync ()
	{
	}
	
	public override void Refresh ()
	{
		base.Refresh();
		
		DisplayName = _timeTriggerEntry.Name;
	}
	
	/// <summary>
	/// Called when the command activates 
	/// </summary>
	private void OnNotified ()
	{
		// Exceptions from any Triggered handler are discarded, so executing the command never
		// throws.
		try {
			OnTriggered(this);
		}
		catch {
		}
	}
	
	/// <summary>
	/// Test if the command can execute from state
	/// </summary>
	/// <returns>True if the command can activate, otherwise false</returns>
	private bool CanNotify ()
	{
		// Always true, so the command is always enabled.
		return true;
	}
}
