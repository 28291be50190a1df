/*
 * Wraps one descriptor string of a SceneState with a selection flag and a remove command. Running
 * RemoveDescriptorCommand removes the descriptor from the scene state and then broadcasts a
 * SceneStateMessage through the injected messenger, carrying the state, with this view model as
 * Tag so receivers know which item sent it.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;
using System.Windows.Input;

public class SceneDescriptorViewModel : ViewModelBase
{

	#region Fields

	private IMessenger _messenger;

	private ICommand _removeDescriptorCommand;



	private bool _selected = false;

	private string _descriptor;

	private SceneState _sceneState;

	#endregion Fields



	#region Properties

	public string Descriptor
	{
		get { return _descriptor; }
		set { _descriptor = value; }
	}

	private SceneState SceneState
	{
		get { return _sceneState; }
		set { _sceneState = value; }
	}
	public bool Selected
	{
		get
		{
			return _selected;
		}
		set
		{
			_selected = value;
			RaisePropertyChanged(() => Selected);
		}
	}

	public ICommand RemoveDescriptorCommand
	{
		get { return _removeDescriptorCommand; }
	}

	#endregion Properties

	#region Constructors



	/// <summary>
	/// selected is stored directly, so construction raises no change notification.
	/// </summary>
	public SceneDescriptorViewModel(string descriptor, SceneState sceneState, IMessenger Mesenger, bool selected = false)
	{
		Descriptor = descriptor;

		SceneState = sceneState;

		_selected = selected;

		_messenger = Mesenger;

		_removeDescriptorCommand = new RelayCommand((fx) => RemoveDescriptor());
	}

	#endregion Constructors





	private void RemoveDescriptor()

	{
		// Does nothing without a scene state; the message is sent only after the removal.
		if (SceneState != null)
		{
			SceneState.RemoveDescriptor(Descriptor);

			_messenger.Send<MessageDefinitions.SceneStateMessage>(new MessageDefinitions.SceneStateMessage() { State = SceneState, Tag = this });
		}
	}
}
