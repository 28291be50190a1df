/*
 * View model for a scene settings dialog. ShowSceneDialogAsync sets CloseAction, sends this view
 * model through the messenger so a listener can show it, and awaits a result that RequestClose
 * completes. RequestClose, reached through CloseCommand, does nothing until ShowSceneDialogAsync
 * has run. Default button names live both in the scene and in the observable _dbn list. Each list
 * item's RemoveRequested is wired to drop that name from both places.
 */
using GalaSoft.MvvmLight;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data;
using System.Collections.ObjectModel;
using Oblania.Data.Entities;

namespace Oblania.MockUp.Modules.SceneBuilderControl
{
    public class SceneSettingsViewModel: ViewModelBase, IViewModel
    {
        
        private ICommand oCloseCommand;
        private ICommand addDefaultButtonNameCommand;
        private readonly IMessenger _viewMessageBag;
        private Scene _scene;
        private string sceneName;
        private string _newDefaultButtonName;
        private ObservableCollection<DefaultButtonItem> _dbn;
        private Action CloseAction;

        public ICommand CloseCommand
        {
            get { return oCloseCommand; }
        }

        public ICommand AddDefaultButtonNameCommand
        {
            get { return addDefaultButtonNameCommand; }
        }

        public string SceneName
        {
            get { return sceneName; }
            set 
            { 
                sceneName = value;
                RaisePropertyChanged(() => SceneName);
            }
        }

        public string NewDefaultButtonName
        {
            get { return _newDefaultButtonName; }
            set
            {
                _newDefaultButtonName = value;
                RaisePropertyChanged(() => NewDefaultButtonName);
            }
        }

        public IEnumerable<DefaultButtonItem> DefaultButtonNames
        {
            get { return _dbn; }
        }

        public SceneSettingsViewModel(IMessenger viewMessageBag, Scene sceneData)
        {
            _viewMessageBag = viewMessageBag;
            _scene = sceneData;
            // Only the name is copied. Edits to SceneName are not written back to _scene in this
            // class.
            sceneName = _scene.Name;
           
            oCloseCommand = new RelayCommand((obj) => RequestClose(), (obj) => CanCloseCommandAction());
            addDefaultButtonNameCommand = new RelayCommand((obj) => AddDefaultButtonName());

            _dbn = new ObservableCollection<DefaultButtonItem>();
        }

        private bool CanCloseCommandAction()
        {
            return true;
        }

        public void RequestClose()
        {
            if (CloseAction != null)
                CloseAction();
        }

        public virtual async Task<ConfirmationResult> ShowSceneDialogAsync()
        {
            TaskCompletionSource<ConfirmationResult> dialogCompleted = new TaskCompletionSource<ConfirmationResult>();
            CloseAction = () =>
            {
                // Without this guard a second close would call SetResult on a completed source,
                // which throws InvalidOperationException.
                if (!dialogCompleted.Task.IsCompleted)
                    dialogCompleted.SetResult(ConfirmationResult.Acknowledged);

                //do not save the scene to the database.
                _viewMessageBag.Send(new MessageDefinitions.FlagMessage());

            };
            // The await below resumes with Acknowledged once CloseAction runs.
            _viewMessageBag.Send(new MessageDefinitions.ViewModelMessage() { ViewModel = this });
            return await dialogCompleted.Task;

        }

        public async Task LoadDefaultButtonNamesAsync()
        {
            
            // Names already stored in the scene are only added to the displayed list; nothing is
            // written back to the scene.
            foreach (string s in _scene.DefaultButtonNames)
            {
                AddDefaultButtonName(s);
            }
        }

        

        private void AddDefaultButtonName(string buttonName)
        {
            DefaultButtonItem dbn = new DefaultButtonItem(buttonName);
            // The subscription is removed again in RemoveDefaultButtonNameAction when the item
            // leaves the list.
            dbn.RemoveRequested += RemoveDefaultButtonNameActionDefined;

            _dbn.Add(dbn);

            RaisePropertyChanged(() => DefaultButtonNames);
        }

        private void RemoveDefaultButtonNameActionDefined(DefaultButtonItem name)
        {
            if (name != null)
            {
                // The scene is told to remove the item's ButtonName before the item leaves the
                // list.
                _scene.RemoveDefaultButtonName(name.ButtonName);
                RemoveDefaultButtonNameAction(name);       
            }
           
        }

        private void AddDefaultButtonName()
        {
            if (!string.IsNullOrWhiteSpace(this.NewDefaultButtonName))
            {
                _scene.AddDefaultButtonName(this.NewDefaultButtonName);
                // The scene gets the name as typed, while the list item gets the lowercased form,
                // for example "Play" versus "play".
                AddDefaultButtonName(this.NewDefaultButtonName.ToLower());
            }
            // The input is cleared even when it was blank or whitespace and nothing was added.
            this.NewDefaultButtonName = "";
        }

        private void RemoveDefaultButtonNameAction(DefaultButtonItem dbn)
        {
            // Unsubscribing here keeps the removed item from calling back into this view model.
            dbn.RemoveRequested -= RemoveDefaultButtonNameActionDefined;

            _dbn.Remove(dbn);

            RaisePropertyChanged(() => DefaultButtonNames);
        }
    }
}
