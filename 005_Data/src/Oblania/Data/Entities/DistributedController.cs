/*
 * Extends Device for a distributed controller that may own a Dimmer. The dimmer is not held; it is
 * found in the Location by its DeviceId. A separate flag records a dimmer announced at
 * construction or through AddDimmer, so HasDimmer can be true before that lookup succeeds.
 * Deprovisioning runs the base cleanup, then deletes the dimmer with its scene states and clears
 * keypad links pointing here.
 */
using System.Collections.Generic;
using System.Linq;
using Oblania.Controller;
using Newtonsoft.Json;

namespace Oblania.Data.Entities
{
    [JsonObject(MemberSerialization.OptIn)]
    public class DistributedController : Device
    {
        public new const string Identifier = "DistributedController";

        #region Properties

        [JsonIgnore]
        public virtual Dimmer Dimmer
        {
            // Setting null leaves any existing dimmer linked; a non-null value is attached by
            // taking this controller's Id.
            get => Location?.Dimmers.Where(ag => ag.DeviceId == Id).FirstOrDefault();
            set
            {
                if (value != null)
                {
                    value.DeviceId = Id;
                }
            }
        }

        [JsonIgnore]
        public override bool HasThirdPartyIO => Dimmer != null;

        [JsonIgnore]
        private bool _hasDimmer;

        [JsonIgnore]
        public bool HasDimmer => _hasDimmer || Dimmer != null;

        /// <summary>
        /// Gives 1 only when the dimmer lookup succeeds, ignoring the flag that HasDimmer also
        /// checks.
        /// </summary>
        [JsonIgnore]
        public uint DistributedControllerType => Dimmer != null ? (uint) 1 : 0;

        #endregion



        [JsonConstructor]
        public DistributedController()
        {
            DeviceType = Controller.Controller.DeviceTypes.DistributedController; //Default device type
        }

        /// <summary>
        /// Generates a generic DC device.
        /// </summary>
        /// <param name="location">The location to add this DC to.</param>
        public DistributedController(Location location, uint dimmer = 0)
        {
            // Any non-zero dimmer argument marks the controller as having a dimmer. The location
            // must be non-null because it receives the new device.
            _hasDimmer = dimmer != 0;
            Status = DeviceStatus.Discovered;
            DeviceType = Controller.Controller.DeviceTypes.DistributedController;

            location.AddAssociation(this);
        }

        public override string GetIdentifier => Identifier;

        /// <summary>
        /// Two controllers match when both have a dimmer or both lack one; nothing else is
        /// compared.
        /// </summary>
        public bool IsSameTypeAs(DistributedController other) => HasDimmer == other.HasDimmer;

        public void AddDimmer(Dimmer dimmer)
        {
            dimmer.DeviceId = Id;
            _hasDimmer = true;
        }

        public override void Deprovision()
        {
            // Base cleanup runs first, removing groupings and setting the deprovisioned status,
            // before any dimmer data is deleted.
            base.Deprovision();
            // Scene states are deleted before the dimmer itself, iterating over a copied list so
            // the deletes cannot disturb the loop.
            if (Dimmer != null)
            {
                //Remove Dimmer
                foreach (SceneState ss in Dimmer.SceneStates.ToList())
                {
                    ss.Delete();
                }
                Dimmer.Delete();
            }

            //Remove references to device in other objects
            foreach (AnalogIoConfiguration aic in Location.AnalogIoConfigurations.Where(config => config.LinkedKeypad != null && config.LinkedKeypad.Equals(this)))
            {
                aic.LinkedKeypad = null;
            }
        }

        public override string GetDeviceTypeText()
        {
            if (SerialNumber != null)
            {
                // Prefixes are matched case-sensitively here, and any other serial falls through
                // to the base text.
                if (SerialNumber.StartsWith("AK"))
                {
                    return "X2 Dimmer";
                }
                if (SerialNumber.StartsWith("KJ"))
                {
                    return "X2 Repeater";
                }
                if (SerialNumber.StartsWith("BK"))
                {
                    return "X2 Repeater";
                }
            
            }
            return base.GetDeviceTypeText();
        }

        /// <summary>
        /// Builds a fresh set holding the dimmer's master groups, or an empty set when no dimmer is
        /// found.
        /// </summary>
        [JsonIgnore]
        public override ISet<MasterGroup> AllMasterGroups
        {
            get
            {
                HashSet<MasterGroup> all = new HashSet<MasterGroup>();
                if (Dimmer != null)
                {
                    all.UnionWith(Dimmer.MasterGroups);
                }
                return all;
            }
        }
    }
}
