/*
 * Lets the user choose between two installation modes and save that choice. The choose command
 * records the choice and marks that a click happened. The save command stays unavailable until
 * then. Saving writes the choice to application settings, persists the settings and raises
 * SaveCompleted so the host can move to the next step. There is no constructor input, and
 * InitializeAsync does no work.
 */
using System;
using System.Windows.Input;
using Oblania.Data.Entities;
using System.Threading.Tasks;

namespace Oblania.MockUp.Modules.InstallationRoot
{
    public sealed class SetDefaultModeViewModel : GalaSoft.MvvmLight.ViewModelBase, IViewModel
    {
        #region ivars
        public event Action SaveCompleted;

        private readonly ICommand _saveModeCommand;
        private readonly ICommand _selectInstallationTypeCommand;
        /// <summary>
        /// True when the last selection was the complex mode; it defaults to false until SetMode
        /// runs.
        /// </summary>
        private bool _selectedComplex;
        /// <summary>
        /// Starts false and is only ever set to true, so once any mode is chosen, save stays
        /// allowed.
        /// </summary>
        private bool _hasClicked;

        #endregion

        #region properties
        public ICommand SaveModeCommand
        {
            get
            {
                return _saveModeCommand;
            }
        }

        public ICommand SelectInstallationTypeCommand
        {
            get
            {
                return _selectInstallationTypeCommand;
            }
        }

        #endregion

        #region ctor

        public SetDefaultModeViewModel()
        {
            _hasClicked = false;
            // CanClickSave is the can-execute predicate, so this command reports it cannot run
            // until SelectInstallationTypeCommand has fired at least once.
            _saveModeCommand = new RelayCommand(p => this.CompleteStep(), p => this.CanClickSave());
            // The bool command parameter from the view is the choice: true selects the complex
            // mode and false the other one.
            _selectInstallationTypeCommand = new GalaSoft.MvvmLight.Command.RelayCommand<bool>(p => SetMode(p));
        }

        #endregion

        #region methods

        public async Task InitializeAsync()
        {
            return;
        }

        private bool CanClickSave()
        {
            return _hasClicked;
        }

        private void SetMode(bool isComplex)
        {
            _hasClicked = true;
            _selectedComplex = isComplex;
        }

        private void CompleteStep()
        {
            // The stored choice maps directly to UseSecureInstallation, and the last selection
            // made before save wins.
            if (_selectedComplex)
            {
                AppSettings.UseSecureInstallation = true;
            }
            else
            {
                AppSettings.UseSecureInstallation = false;
            }

            // Save defaults
            Oblania.MockUp.Properties.Settings.Default.Save();

            // Transition to next
            RaiseMoveToNextStep();
        }

        #endregion


        #region events

        /// <summary>
        /// Copies the event to a local before the null check so the handler cannot change between
        /// the test and the call; with no subscriber, saving still persists the settings.
        /// </summary>
        private void RaiseMoveToNextStep()
        {
            Action handler = this.SaveCompleted;
            if (handler != null)
                handler();
        }
        #endregion
    }
}
