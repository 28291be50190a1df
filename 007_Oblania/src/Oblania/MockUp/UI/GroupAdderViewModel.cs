/*
 * View model for one row that picks a group from a shared list and reports user actions to its
 * owner through plain .NET events instead of acting on them itself. The owner passes in the
 * available and used collections and subscribes to SelectedTargetChanged, GroupAdded and
 * DeleteRequested. It then drives the row's enabled and visible state through SetAddEnabled and
 * DisableAddControls. Both commands only raise events, and the remove command marks the row as
 * deleting first. LowTrim and HighTrim are kept ordered, so low never exceeds high after either
 * setter runs.
 */
using Oblania.Data.Entities;
using GalaSoft.MvvmLight;
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace Oblania.MockUp.UI
{
    public class GroupAdderViewModel : ViewModelBase
    {
        //*******************************************************************************************
        #region Events

        public event Action<GroupAdderViewModel, ContentTarget> SelectedTargetChanged;

        /// <summary>
        /// Carries no arguments, so it does not tell the handler which row raised it.
        /// </summary>
        public event Action GroupAdded;

        /// <summary>
        /// Raised by the remove command after IsDeleting is set to true, and passes this row so the
        /// owner can take it out.
        /// </summary>
        public event Action<GroupAdderViewModel> DeleteRequested;

        #endregion
        //*******************************************************************************************
        #region Fields

        private ICommand addGroupAdderCommand;
        private ICommand removeGroupAdderCommand;        
        private Group selectedGroup;
        private bool isDeleting;
        private bool addIsVisible;
        private bool addIsEnabled;
        private bool removeIsEnabled;
        private bool groupComboBoxIsEnabled;
        private bool scaleFactorIsEnabled;
        private bool minTrimIsVisible;
        private bool maxTrimIsVisible;
        private double lowTrim;
        private double highTrim;

        /// <summary>
        /// Bound list handed in by the owner; setting AvailableTargets replaces the reference and
        /// notifies the view.
        /// </summary>
        private ObservableCollection<Group> availableGroups;
        /// <summary>
        /// Kept as given; SourceGroups reads and replaces it without any change notification.
        /// </summary>
        private ObservableCollection<Group> usedGroups;

        #endregion
        //*******************************************************************************************
        #region Constructor

        public GroupAdderViewModel(ObservableCollection<Group> availableTargets, ObservableCollection<Group> usedTargets)
        {
            AvailableTargets = availableTargets;
            this.usedGroups = usedTargets;
            // Starting state: add is shown and enabled, the combo box is usable, and scale factor
            // and both trim fields are off. RemoveIsEnabled stays false until SetAddEnabled runs.
            AddIsVisible = true;
            AddIsEnabled = true;
            GroupComboBoxIsEnabled = true;
            ScaleFactorIsEnabled = false;
            MinTrimIsVisible = false;
            MaxTrimIsVisible = false;

            // Both commands ignore their parameter and only forward to the event callers below.
            addGroupAdderCommand = new RelayCommand(AddGroupAdder); 
            removeGroupAdderCommand = new RelayCommand(RemoveGroupAdder);  

        }

        private void RemoveGroupAdder(object sender)
        {
            // Set before the event is raised, so handlers and bindings already see the row as
            // deleting.
            IsDeleting = true;
            OnDeleteRequested();
        }

        private void AddGroupAdder(object sender)
        {
            OnGroupAdded();
        }

        #endregion
        //*******************************************************************************************
        #region Properties

        public ObservableCollection<Group> AvailableTargets
        {
            get
            {
                return availableGroups;
            }
            set
            {
                availableGroups = value;
                RaisePropertyChanged(() => AvailableTargets);
            }
        }

        public ObservableCollection<Group> SourceGroups
        {
            get
            {
                return usedGroups;
            }
            set
            {
                usedGroups = value;
            }
        }

        public Group SelectedTarget
        {
            get
            {
                return selectedGroup;
            }
            set
            {
                // The field is stored first so handlers of SelectedTargetChanged read the new
                // value through SelectedTarget. ScaleFactorIsEnabled is announced again because
                // its getter depends on the selected group.
                selectedGroup = value;
                OnSelectedTargetChanged();
                RaisePropertyChanged(() => SelectedTarget);
                RaisePropertyChanged(() => ScaleFactorIsEnabled);
            }
        }

        public bool IsDeleting
        {
            get { return isDeleting; }
            set
            {
                isDeleting = value;
                RaisePropertyChanged(() => IsDeleting);
            }
        }

        public bool AddIsVisible
        {
            get { return addIsVisible; }
            set
            {
                addIsVisible = value;
                RaisePropertyChanged(() => AddIsVisible);
            }
        }

        public bool AddIsEnabled
        {
            get { return addIsEnabled; }
            set
            {
                addIsEnabled = value;
                RaisePropertyChanged(() => AddIsEnabled);
            }
        }

        public bool RemoveIsEnabled
        {
            get { return removeIsEnabled; }
            set
            {
                removeIsEnabled = value;
                RaisePropertyChanged(() => RemoveIsEnabled);
            }
        }

        public bool GroupComboBoxIsEnabled
        {
            get { return groupComboBoxIsEnabled; }
            set
            {
                groupComboBoxIsEnabled = value;
                RaisePropertyChanged(() => GroupComboBoxIsEnabled);
            }
        }

        public bool MinTrimIsVisible
        {
            get { return minTrimIsVisible; }
            set
            {
                minTrimIsVisible = value;
                RaisePropertyChanged(() => MinTrimIsVisible);
            }
        }

        public bool MaxTrimIsVisible
        {
            get { return maxTrimIsVisible; }
            set
            {
                maxTrimIsVisible = value;
                RaisePropertyChanged(() => MaxTrimIsVisible);
            }
        }

        public bool ScaleFactorIsEnabled
        {
            // True only when the stored flag is on and the selected group reports IsScalable; the
            // flag alone does not enable it.
            get { return scaleFactorIsEnabled && selectedGroup.IsScalable; }
            set
            {
                scaleFactorIsEnabled = value;
                RaisePropertyChanged(() => ScaleFactorIsEnabled);
            }
        }

        public double LowTrim
        {
            get { return lowTrim; }
            set
            {
                lowTrim = value;
                // Keeps low <= high by pushing HighTrim up: with high at 3, setting low to 5 makes
                // both 5. The field is written directly, so HighTrim's own setter and its check do
                // not run again.
                if (lowTrim > highTrim)
                {
                    highTrim = lowTrim;
                    RaisePropertyChanged(() => HighTrim);
                }
                RaisePropertyChanged(() => LowTrim);
            }
        }

        public double HighTrim
        {
            get { return highTrim; }
            set
            {
                highTrim = value;
                // Mirror of LowTrim: with low at 5, setting high to 2 pulls low down to 2. The
                // field is again written directly, so the other setter is not re-entered.
                if (highTrim < lowTrim)
                {
                    lowTrim = highTrim;
                    RaisePropertyChanged(() => LowTrim);
                }
                RaisePropertyChanged(() => HighTrim);
            }
        }

        #endregion
        //*******************************************************************************************
        #region Commands

        public ICommand AddGroupAdderCommand
        {
            get { return addGroupAdderCommand; }
        }

        public ICommand RemoveGroupAdderCommand
        {
            get { return removeGroupAdderCommand; }
        }
        #endregion
        //*******************************************************************************************
        #region EventCallers

        protected virtual void OnSelectedTargetChanged()
        {
            // The null check skips the call when nobody has subscribed.
            if (SelectedTargetChanged != null)
            {
                SelectedTargetChanged(this, SelectedTarget);
            }
        }

        protected virtual void OnGroupAdded()
        {
            if (GroupAdded != null)
            {
                GroupAdded();
            }
        }

        protected virtual void OnDeleteRequested()
        {
            if (DeleteRequested != null)
            {
                DeleteRequested(this);
            }
        }

        #endregion
        //*******************************************************************************************
        #region Public Methods

        public void SetAddEnabled(bool enableAddGroup)
        {
            // Used while the row stays editable. Only the add button's enabled state varies;
            // remove, add visibility and the combo box are all turned on.
            AddIsEnabled = enableAddGroup;
            RemoveIsEnabled = true;
            AddIsVisible = true;
            GroupComboBoxIsEnabled = true;
        }

        public void DisableAddControls()
        {
            // Locks the row: the add and remove controls and the combo box are disabled and the
            // add button is hidden, while trim and scale settings are left untouched.
            AddIsEnabled = false;
            RemoveIsEnabled = false;
            AddIsVisible = false;
            GroupComboBoxIsEnabled = false;
        }


        #endregion
    }
}
