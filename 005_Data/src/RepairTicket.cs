/*
 * Holds one repair record as a plain JSON-mapped entity, adding serial, session, order, diagnosis
 * and status fields plus a nested list of measurements to the id and timestamps inherited from
 * EntityBase. It has no behaviour of its own; checks on the readings live in Measurement.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

public class RepairTicket : EntityBase
{
    private string serialNumber;

    /// <summary>
    /// With NullValueHandling.Ignore, null strings such as this one are left out of the JSON
    /// instead of being written as null.
    /// </summary>
    [JsonProperty("serial_number", NullValueHandling = NullValueHandling.Ignore)]
    public string SerialNumber
    {
        get
        {
            return serialNumber;
        }
        set
        {
            serialNumber = value;
        }
    }

    private string chipMeasurementSessionDataId;

    [JsonProperty("chip_measurement_session_data_id", NullValueHandling = NullValueHandling.Ignore)]
    public string ChipMeasurementSessionDataId
    {
        get
        {
            return chipMeasurementSessionDataId;
        }
        set
        {
            chipMeasurementSessionDataId = value;
        }
    }

    private string type;

    [JsonProperty("type", NullValueHandling = NullValueHandling.Ignore)]
    public string Type
    {
        get
        {
            return type;
        }
        set
        {
            type = value;
        }
    }

    private string salesOrder;

    [JsonProperty("sales_order", NullValueHandling = NullValueHandling.Ignore)]
    public string SalesOrder
    {
        get
        {
            return salesOrder;
        }
        set
        {
            salesOrder = value;
        }
    }

    private ZoneKind symptom;

    /// <summary>
    /// Symptom, RootCause and Status have no StringEnumConverter attribute, unlike
    /// ConfigFile.Target, so unless the serializer settings add one they are written as numbers.
    /// </summary>
    [JsonProperty("symptom", NullValueHandling = NullValueHandling.Ignore)]
    public ZoneKind Symptom
    {
        get
        {
            return symptom;
        }
        set
        {
            symptom = value;
        }
    }

    private DeviceType rootCause;

    [JsonProperty("root_cause", NullValueHandling = NullValueHandling.Ignore)]
    public DeviceType RootCause
    {
        get
        {
            return rootCause;
        }
        set
        {
            rootCause = value;
        }
    }

    private string initialNotes;

    [JsonProperty("initial_notes", NullValueHandling = NullValueHandling.Ignore)]
    public string InitialNotes
    {
        get
        {
            return initialNotes;
        }
        set
        {
            initialNotes = value;
        }
    }

    private AlertLevel status;

    [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
    public AlertLevel Status
    {
        get
        {
            return status;
        }
        set
        {
            status = value;
        }
    }

    private bool burnoutFailed;

    /// <summary>
    /// Being a bool, this is never null, so false is still written despite
    /// NullValueHandling.Ignore.
    /// </summary>
    [JsonProperty("burnout_fail", NullValueHandling = NullValueHandling.Ignore)]
    public bool BurnoutFailed
    {
        get
        {
            return burnoutFailed;
        }
        set
        {
            burnoutFailed = value;
        }
    }

    private List<Measurement> measurements;

    /// <summary>
    /// The list starts null and stays null after deserializing JSON without
    /// measurements_attributes, so callers must check it before iterating.
    /// </summary>
    [JsonProperty("measurements_attributes", NullValueHandling = NullValueHandling.Ignore)]
    public List<Measurement> Measurements
    {
        get
        {
            return measurements;
        }
        set
        {
            measurements = value;
        }
    }
}
