/*
 * Stores one typed numeric reading and checks it against fixed ranges per product model.
 * IsNearZeroType picks out the models whose expected range is 0 to 0.1, and IsOutOfTolerance looks
 * up a minimum and maximum for the model and tests the value against them.
 */
using System.Linq;
using Newtonsoft.Json;

public class Measurement : EntityBase
{
    private ProductModel measurementType;

    /// <summary>
    /// NullValueHandling has no effect on this enum or on Value, since neither can be null, so both
    /// are always written.
    /// </summary>
    [JsonProperty("measurement_type", NullValueHandling = NullValueHandling.Ignore)]
    public ProductModel MeasurementType
    {
        get { return measurementType; }
        set
        {
            measurementType = value;
        }
    }

    private double measurementValue;

    [JsonProperty("value", NullValueHandling = NullValueHandling.Ignore)]
    public double Value
    {
        get { return measurementValue; }
        set
        {
            measurementValue = value;
        }
    }

    /// <summary>
    /// The five models listed here are the same five that get the 0 to 0.1 range in
    /// IsOutOfTolerance, so adding a near-zero model means updating both switches.
    /// </summary>
    public bool IsNearZeroType()
    {
        switch (this.MeasurementType)
        {
            case ProductModel.Model06:
            case ProductModel.Model08:
            case ProductModel.Model20:
            case ProductModel.Model21:
            case ProductModel.Model66:
                return true;
            default:
                return false;
        }
    }

    // taken from the tolerance values of the specification
    public bool IsOutOfTolerance()
    {
        // Bounds are inclusive: for Model09 a value of 0.85 is in tolerance while 0.86 is out. A
        // model with no case gets minimum and maximum 0, so any nonzero value for it counts as out
        // of tolerance.
        double minimum, maximum;
        switch (this.MeasurementType)
        {
            case ProductModel.Model02:
                minimum = .5;
                maximum = .7;
                break;
            case ProductModel.Model03:
                minimum = .5;
                maximum = .7;
                break;
            case ProductModel.Model04:
                minimum = .5;
                maximum = .7;
                break;
            case ProductModel.Model05:
                minimum = .5;
                maximum = .7;
                break;
            case ProductModel.Model06:
                minimum = 0;
                maximum = 0.1;
                break;
            case ProductModel.Model07:
                minimum = .5;
                maximum = .7;
                break;
            case ProductModel.Model08:
                minimum = 0;
                maximum = 0.1;
                break;
            case ProductModel.Model09:
                minimum = .65;
                maximum = .85;
                break;
            case ProductModel.Model10:
                minimum = .6;
                maximum = .8;
                break;
            case ProductModel.Model11:
                minimum = .2;
                maximum = .4;
                break;
            case ProductModel.Model12:
                minimum = .55;
                maximum = .75;
                break;
            case ProductModel.Model13:
                minimum = .45;
                maximum = .65;
                break;
            case ProductModel.Model14:
                minimum = .55;
                maximum = .75;
                break;
            case ProductModel.Model15:
                minimum = 1.8;
                maximum = 2.1;
                break;
            case ProductModel.Model20:
                minimum = 0;
                maximum = 0.1;
                break;
            case ProductModel.Model21:
            case ProductModel.Model66:
                minimum = 0;
                maximum = 0.1;
                break;
            case ProductModel.Model18:
                minimum = 14;
                maximum = 18;
                break;
            case ProductModel.Model19:
                minimum = 13;
                maximum = 17;
                break;
            default:
                minimum = 0;
                maximum = 0;
                break;
        }
        // A NaN value fails both comparisons and is reported as within tolerance.
        if (this.Value > maximum || this.Value < minimum)
        {
            return true;
        }
        return false;
    }
}
