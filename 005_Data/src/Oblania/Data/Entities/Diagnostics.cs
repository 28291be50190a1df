/*
 * Holds the health data of one device at a location: neighbor table, connectivity, alert, linear
 * count and fault readings, serialized under snake_case JSON names. The device is stored only as
 * an id and is looked up in the location's provisioned devices each time it is read. TopAlert
 * combines this record's alert with the alerts of all lamps on a satellite through a fixed
 * priority order. GetLinearsWithAlert returns the lamps that carry one given alert.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using Oblania.Controller;
using System.Collections.Generic;


namespace Oblania.Data.Entities
{
    using Controller = global::Oblania.Controller.Controller;

    public class Diagnostics : UpdatableItem, ISyncable, ILocatable
    {
        /// <summary>
        /// Json.NET can call this non-public constructor because of the attribute. It sets no
        /// defaults and registers nothing with a location.
        /// </summary>
        [JsonConstructor]
        internal Diagnostics()
        {

        }
        /// <summary>
        /// DeviceType is copied from the device once here, and the other fields start as
        /// disconnected, no alert, an empty neighbor table and zero linears. The Device setter
        /// stores only the id, so the device is found again through Location on every read.
        /// </summary>
        public Diagnostics(Location location, Device device)
        {
            location.AddAssociation(this);
            Device = device;
            DeviceType = device.DeviceType;
            Connectivity = Controller.NetworkConnectivity.Disconnected;
            Alert = Controller.DiagAlerts.None;
            NeighborTable = "";
            NumberOfLinears = 0;
        }

        [JsonProperty("neighbor_table")]
        public virtual string NeighborTable { get; set; }
        [JsonProperty("broadcast_ack_results")]
        public virtual string BroadcastAckResults { get; set; }
        [JsonProperty("connectivity")]
        public virtual Controller.NetworkConnectivity Connectivity { get; set; }
        [JsonProperty("alert")]
        public virtual Controller.DiagAlerts Alert { get; set; }
        [JsonProperty("num_of_linears")]
        public virtual int NumberOfLinears { get; set; }
        [JsonProperty("device_type")]
        public virtual Controller.DeviceTypes DeviceType { get; set; }
        [JsonProperty("linear_line_sense")]
        public virtual string LinearLineSense { get; set; }
        [JsonProperty("dimmer_fault_code")]
        public virtual Controller.DimmerTypes.DimmerFaultCode DimmerFaultCode { get; set; }
        [JsonProperty("ac_magnitude")]
        public virtual uint ACMagnitude { get; set; }


        [JsonIgnore]
        public virtual Controller.DiagAlerts TopAlert
        {
            // For a satellite, the record's own alert is folded with each provisioned lamp's alert
            // through packAlert, and any other device, or no device, returns Alert unchanged. For
            // example, NetworkLost here and LinearNoLoad on one lamp give LinearNoLoad, because
            // that alert is checked earlier. Each lamp must have a Diagnostics record, or reading
            // it throws.
            get
            {
                var pAlert = Alert; //p = packed
                if (this.Device is Satellite)
                {
                    foreach (Lamp l in ((Satellite)Device).ProvisionedLamps)
                    {
                        pAlert = packAlert(pAlert, l.Diagnostics.Alert);
                    }
                }
                return pAlert;
            }
        }
        /// <summary>
        /// Returns whichever of the two alerts comes first in this fixed order. Values outside the
        /// list, such as None, give None. Because each step only keeps the higher-priority value,
        /// the result of the fold in TopAlert does not depend on the order of the lamps.
        /// </summary>
        private Controller.DiagAlerts packAlert(Controller.DiagAlerts alert1, Controller.DiagAlerts alert2)
        {
            if (alert1 == Controller.DiagAlerts.SatelliteOffline || alert2 == Controller.DiagAlerts.SatelliteOffline)
            {
                return Controller.DiagAlerts.SatelliteOffline;
            }
            else  if (alert1 == Controller.DiagAlerts.SatelliteUnknown || alert2 == Controller.DiagAlerts.SatelliteUnknown)
            {
                return Controller.DiagAlerts.SatelliteUnknown;
            }
            else if (alert1 == Controller.DiagAlerts.LinearAcLineVoltageFailure || alert2 == Controller.DiagAlerts.LinearAcLineVoltageFailure)
            {
                return Controller.DiagAlerts.LinearAcLineVoltageFailure;
            }
            else if (alert1 == Controller.DiagAlerts.LinearAcLineVoltageImpossibleValue || alert2 == Controller.DiagAlerts.LinearAcLineVoltageImpossibleValue)
            {
                return Controller.DiagAlerts.LinearAcLineVoltageImpossibleValue;
            }
            else if (alert1 == Controller.DiagAlerts.LinearBadPhaseDetected || alert2 == Controller.DiagAlerts.LinearBadPhaseDetected)
            {
                return Controller.DiagAlerts.LinearBadPhaseDetected;
            }
            else if (alert1 == Controller.DiagAlerts.LinearLineSenseFailure || alert2 == Controller.DiagAlerts.LinearLineSenseFailure)
            {
                return Controller.DiagAlerts.LinearLineSenseFailure;
            }
            else if (alert1 == Controller.DiagAlerts.LinearNoLoad || alert2 == Controller.DiagAlerts.LinearNoLoad)
            {
                return Controller.DiagAlerts.LinearNoLoad;
            }
            else if (alert1 == Controller.DiagAlerts.LinearNotApplied || alert2 == Controller.DiagAlerts.LinearNotApplied)
            {
                return Controller.DiagAlerts.LinearNotApplied;
            }
            else if (alert1 == Controller.DiagAlerts.UpdateTransferFailure || alert2 == Controller.DiagAlerts.UpdateTransferFailure)
            {
                return Controller.DiagAlerts.UpdateTransferFailure;
            }
            else if (alert1 == Controller.DiagAlerts.NetworkLost || alert2 == Controller.DiagAlerts.NetworkLost)
            {
                return Controller.DiagAlerts.NetworkLost;
            }
            else if (alert1 == Controller.DiagAlerts.LinearNoDriver || alert2 == Controller.DiagAlerts.LinearNoDriver)
            {
                return Controller.DiagAlerts.LinearNoDriver;
            }
            else
                return Controller.DiagAlerts.None;
        }

        /// <summary>
        /// The getter is a linear search by DeviceId and returns null when Location is unset or no
        /// device matches. Assigning null stores Guid.Empty.
        /// </summary>
        [JsonIgnore]
        public virtual Device Device { get {
                if (Location == null) return null;
                return this.Location.ProvisionedDevices.Where(m => m.Id == DeviceId).FirstOrDefault(); } 
            set {
                DeviceId = value != null ? value.Id : System.Guid.Empty;
            }
        }
        [JsonProperty("device_id", NullValueHandling = NullValueHandling.Ignore)]
        public Guid DeviceId { get; set; }


        /// <summary>
        /// This and LongDescription are not written to JSON.
        /// </summary>
        [JsonIgnore]
        public string ShortDescription { get; set; }

        [JsonIgnore]
        public string LongDescription { get; set; }
        [JsonProperty("location")]
        public Location Location { get; set; }
        public const string Identifier = "Diagnostics";

        /// <summary>
        /// Returns the same constant for every instance.
        /// </summary>
        public string GetIdentifier {
            get {
               return Diagnostics.Identifier;
            }
        }

        /// <summary>
        /// Gives an empty set when the device is not a satellite or can't be found. A HashSet is
        /// used, so a lamp appears only once even if ProvisionedLamps lists it more than once.
        /// </summary>
        public IEnumerable<Lamp> GetLinearsWithAlert(Controller.DiagAlerts alert) {
            HashSet<Lamp> returnMe = new HashSet<Lamp>();
            if (this.Device is Satellite) {
                foreach (Lamp l in ((Satellite)Device).ProvisionedLamps) {
                    if (l.Diagnostics.Alert == alert) {
                        returnMe.Add(l);
                    }
                }
            }
            return returnMe;
        }
    }
}
