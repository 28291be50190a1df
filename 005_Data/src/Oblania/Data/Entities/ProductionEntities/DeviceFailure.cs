using Oblania.Data.Entities.Interfaces;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Oblania.Data.Entities.ProductionEntities
{
    /// <summary>
    /// A failure record sent with its measurements nested under "measurements_attributes".
    /// </summary>
    public class DeviceFailure : ProductionEntity
    {
        /// <summary>
        /// Device serial number
        /// </summary>
        [JsonProperty("serial_number", NullValueHandling = NullValueHandling.Ignore)]
        public string SerialNumber { get; set; }

        /// <summary>
        /// Chip measurement session data ID
        /// </summary>
        [JsonProperty("chip_measurement_session_data_id", NullValueHandling = NullValueHandling.Ignore)]
        public string ChipMeasurementSessionDataID { get; set; }

        /// <summary>
        /// Product type
        /// </summary>
        [JsonProperty("type", NullValueHandling = NullValueHandling.Ignore)]
        public string Type { get; set; }

        /// <summary>
        /// Device sales order
        /// </summary>
        [JsonProperty("sales_order", NullValueHandling = NullValueHandling.Ignore)]
        public string SalesOrder { get; set; }

        /// <summary>
        /// Device failure symptom
        /// </summary>
        [JsonProperty("symptom", NullValueHandling = NullValueHandling.Ignore)]
        public DeviceFailureSymptom Symptom { get; set; }

        /// <summary>
        /// Device failure root cause
        /// </summary>
        [JsonProperty("root_cause", NullValueHandling = NullValueHandling.Ignore)]
        public DeviceFailureRootCause RootCause { get; set; }

        /// <summary>
        /// Device failure initial notes
        /// </summary>
        [JsonProperty("initial_notes", NullValueHandling = NullValueHandling.Ignore)]
        public string InitialNotes { get; set; }

        /// <summary>
        /// Device failure status
        /// </summary>
        [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
        public DeviceFailureStatus Status { get; set; }

        /// <summary>
        /// Device failure burnout
        /// </summary>
        [JsonProperty("burnout_fail", NullValueHandling = NullValueHandling.Ignore)]
        public bool BurnoutFail { get; set; }

        /// <summary>
        /// Device measurements
        /// </summary>
        [JsonProperty("measurements_attributes", NullValueHandling = NullValueHandling.Ignore)]
        public List<Measurement> Measurements { get; set; }

        /// <summary>
        /// Measurements is left null until assigned, and a null list is omitted from JSON.
        /// </summary>
        public DeviceFailure()
        {
        }
    }
}
