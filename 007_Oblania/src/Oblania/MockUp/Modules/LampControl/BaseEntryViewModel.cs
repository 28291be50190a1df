/*
 * Base view model for lamp-control entries that holds selection, display name, name-editing and
 * active flags, each raising PropertyChanged when set. Derived types override IsLinked, State,
 * Rename and Refresh, and call OnDeviceStateUpdated to raise DeviceStateUpdated with this entry as
 * sender.
 */
using System;
using GalaSoft.MvvmLight;
using Oblania.MockUp.Common;
using Timer = System.Timers.Timer;

namespace Oblania.MockUp.Modules.LampControl
{
    public abstract class BaseEntryViewModel : ViewModelBase
    {
        public event EventHandler DeviceStateUpdated;
        public virtual bool IsLinked
        {
            get
            {
                return false;
            }
        }

        public virtual string State
        {
            get
            {
                return "";
            }
        }

        private bool _IsSelected;
        public bool IsSelected
        {
            get
            {
                return _IsSelected;
            }
            set
            {
                _IsSelected = value;
                this.RaisePropertyChanged(() => IsSelected);
            }
        }

        protected string displayLabel;
        public string DisplayName
        {
            get
            {
                return displayLabel;
            }
            set
            {
                // Only a different value is applied; Rename runs with it before the change
                // notification, so overrides act on the new name.
                if (value != displayLabel)
                {
                    displayLabel = value;
                    Rename(value);
                    this.RaisePropertyChanged(() => DisplayName);
                }
            }
        }

        protected bool editNameAllowed;
        public bool CanEditName
        {
            get
            {
                return editNameAllowed;
            }

            set
            {
                editNameAllowed = value;
                this.RaisePropertyChanged(() => CanEditName);
            }
        }

        protected bool isActive;
        public bool IsActive
        {
            set
            {
                isActive = value;
                this.RaisePropertyChanged(() => IsActive);
            }

            get
            {
                return isActive;
            }
        }

        protected BaseEntryViewModel(bool pIsActive)
        {
            // Set through the property, so PropertyChanged fires during construction.
            IsActive = pIsActive;

        }

        /// <summary>
        /// Passes empty EventArgs; nothing happens when no handler is attached.
        /// </summary>
        protected void OnDeviceStateUpdated()
        {
            var action = DeviceStateUpdated;
            if (action != null)
            {
                action(this, new EventArgs());
            }
        }

        /// <summary>
        /// Does nothing here; the DisplayName setter calls it, so overrides decide what a rename
        /// changes.
        /// </summary>
        public virtual void Rename(string pName)
        {
        }

        public virtual void Refresh()
        {
        }
    }
}
