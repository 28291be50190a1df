/*
 * Wraps a lamp-control Group entity as a list entry: it shows the group's name, counts the group's
 * devices, and passes default light content, chromaticity and intensity through to the entity with
 * change notifications. The add-devices command can run only for an empty group in edit mode, and
 * running it raises Changed with this entry. Refresh recounts the devices through the DeviceCount
 * setter, which also raises Updated; construction sets the same values without any notification.
 */
using Oblania.Data.Entities;

using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using LampKind = Oblania.Data.Entities.LampType;
using DelegateCommand = GalaSoft.MvvmLight.Command.RelayCommand<object>;

namespace Oblania.MockUp.Modules.LampControl
{
    public sealed class GroupEntryViewModel : BaseEntryViewModel, IColorDirectorViewModel, IViewModel
    {
        /// <summary>
        /// Raised with this entry when the add-devices command runs.
        /// </summary>
        public event Action<GroupEntryViewModel> Changed;
        /// <summary>
        /// Raised after each assignment through the DeviceCount setter, including Refresh.
        /// </summary>
        public event EventHandler Updated;
        private readonly Group group;
        private readonly ICommand addDevicesToGroup;
        private int deviceCount;
        private bool isEditEnabled;

        private void OnLaunchLampSelection(GroupEntryViewModel sender)
        {
            // Copying the delegate to a local first means a handler removed after the null check
            // is not invoked through a null field.
            Action<GroupEntryViewModel> handler = this.Changed;
            if (handler != null) handler(sender);
        }
        private void OnDataIsReady()
        {
            EventHandler handler = this.Updated;
            if (handler != null) handler(this, new EventArgs());
        }

        /// <summary>
        /// Returns the add-devices command under this name.
        /// </summary>
        public ICommand RefreshCommand
        {
            get
            {
                return this.addDevicesToGroup;
            }
        }

        public LightContent LightContent
        {
            get
            {
                return this.GetGroup().DefaultLightContent;
            }
            set
            {
                this.GetGroup().DefaultLightContent = value;
                this.RaisePropertyChanged(() => this.LightContent);
            }
        }

        public Point Chromaticity
        {
            get
            {
                // Combines the two stored coordinates, so X 0.31 and Y 0.33 read back as Point
                // (0.31, 0.33); the setter writes both before sending a single notification.
                return new Point(this.GetGroup().DefaultChromaticityX, this.GetGroup().DefaultChromaticityY);
            }
            set
            {
                this.GetGroup().DefaultChromaticityX = value.X;
                this.GetGroup().DefaultChromaticityY = value.Y;
                this.RaisePropertyChanged(() => this.Chromaticity);
            }
        }
        public double Intensity
        {
            get
            {
                return this.GetGroup().DefaultIntensity;
            }
            set
            {
                this.GetGroup().DefaultIntensity = value;
                this.RaisePropertyChanged(() => this.Intensity);
            }
        }
        public int DeviceCount
        {
            get
            {
                return this.deviceCount;
            }
            set
            {
                this.deviceCount = value;
                this.RaisePropertyChanged(() => this.DeviceCount);

                // Updated follows the property notification, even when the new count equals the
                // old one.
                this.OnDataIsReady();
            }
        }
        public GroupEntryViewModel(Group group, bool isEditEnabled)
            : base(true)
        {
            this.isEditEnabled = isEditEnabled;
            this.group = group;
            // Execution is allowed only when IsOKToProceed holds.
            this.addDevicesToGroup = new DelegateCommand(this.OnAddDevicesToGroup, this.CanAddDevicesToGroup);
            // Passing false writes the backing fields directly, so no notification or Updated
            // event fires during construction.
            this.Initialize(false);
        }

        public async Task RefreshAsync()
        {
        }

        private void Initialize(bool isReady)
        {
            if (!isReady)
            {
                this.displayLabel = this.group.Name;
                this.deviceCount = this.GetLamps(this.group).Count;
            }
            else
            {
                // Going through the setters here sends change notifications and, via DeviceCount,
                // raises Updated.
                this.DisplayName = this.group.Name;
                this.DeviceCount = this.GetLamps(this.group).Count;
            }
        }
        public override void Refresh()
        {
            this.Initialize(true);
        }

        public Group GetGroup()
        {
            return this.group;
        }

        private List<Device> GetLamps(Group group)
        {
            List<Device> devices = new List<Device>();
            // Gen1 and Gen2 lamps are added once per emitter without a duplicate check, while a
            // Gen2 satellite emitter adds its Satellite only if it is not already listed. For
            // example, two emitters on satellites that share one Satellite count as 1, but two
            // emitters on the same Gen1 lamp count as 2. Other lamp types add nothing.
            foreach (Emitter emitter in group.Emitters)
            {
                if (emitter.Lamp.LampType == LampKind.eGen1Lamp || emitter.Lamp.LampType == LampKind.eGen2Lamp)
                {
                    devices.Add(emitter.Lamp);
                }
                if (emitter.Lamp.LampType == LampKind.eGen2Satellite && !devices.Contains(emitter.Lamp.Satellite))
                {
                    devices.Add(emitter.Lamp.Satellite);
                }
            }
            return devices;
        }


        private void OnSelectModeledLamps()
        {
            try
            {
                this.OnLaunchLampSelection(this);
            }
            catch
            {
            }
        }

        private bool IsOKToProceed()
        {
            // Uses the cached count, so a group counted at 3 devices disables the command even in
            // edit mode.
            return (this.deviceCount == 0 && this.isEditEnabled);
        }

        private void OnAddDevicesToGroup(object param)
        {
            this.OnSelectModeledLamps();
        }
        private bool CanAddDevicesToGroup(object param)
        {
            return (this.IsOKToProceed());
        }
    }
}
