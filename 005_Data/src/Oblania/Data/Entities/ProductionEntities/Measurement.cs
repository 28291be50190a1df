/*
 * Holds one typed numeric reading of a device failure and classifies it: IsBoolean flags five
 * measurement types, and IsOutOfRange checks Value against a fixed inclusive window chosen by
 * Type. The two checks read only Type and Value and do not call each other, so they can be used in
 * any order.
 */
using System;
using Oblania.Data.Entities.Interfaces;
using Newtonsoft.Json;

namespace Oblania.Data.Entities.ProductionEntities
{
    public class Measurement : ProductionEntity
    {
        /// <summary>
        /// Device failure measurement type
        /// </summary>
        [JsonProperty("measurement_type", NullValueHandling = NullValueHandling.Ignore)]
        public  MeasurementType Type { get; set; }

        /// <summary>
        /// Device failure measurement value
        /// </summary>
        [JsonProperty("value", NullValueHandling = NullValueHandling.Ignore)]
        public double Value { get; set; }

        /// <summary>
        /// Returns true only for the five listed types, and false for every other type. Four of
        /// these five also get a 0 to 0.1 window in IsOutOfRange; red_cap has no case there and
        /// falls to its default window.
        /// </summary>
        public bool IsBoolean()
        {
            switch(Type)
            {
                case MeasurementType.open_fuse:
                case MeasurementType.Q1D_Q1G_gate_shorted:
                case MeasurementType.VbPri_gnd_shorted:
                case MeasurementType.Vbsec_gnd_shorted:
                case MeasurementType.red_cap:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Picks an inclusive window from min to max for Type, then reports true when Value lies
        /// strictly outside it. Example: line_to_Vhv with Value 0.7 gives false, and 0.71 gives
        /// true.
        /// </summary>
        public bool IsOutOfRange()
        {
            double min, max;
            switch (Type)
            {
                case MeasurementType.line_to_Vhv:
                    min = 0.5; max = 0.7; break;
                case MeasurementType.neutral_to_Vhv:
                    min = 0.5; max = 0.7; break;
                case MeasurementType.ground_to_line:
                    min = 0.5; max = 0.7; break;
                case MeasurementType.ground_to_neutral:
                    min = 0.5; max = 0.7; break;
                case MeasurementType.open_fuse:
                    min = 0; max = .1; break;
                case MeasurementType.Q1S_Q1D_body_diode:
                    min = .5; max = .7; break;
                case MeasurementType.Q1D_Q1G_gate_shorted:
                    min = 0; max = .1; break;
                case MeasurementType.Q1S_Vb_k3150_diode:
                    min = .65; max = .85; break;
                case MeasurementType.ground_Q1G_zener:
                    min = .6; max = .8; break;
                case MeasurementType.Q2S_Q2D_resistance:
                    min = .2; max = .4; break;
                case MeasurementType.Q2S_Q2G_k3150_diode:
                    min = .55; max = .75; break;
                case MeasurementType.Q3S_Q3D_body_diode:
                    min = .45; max = .65; break;
                case MeasurementType.Q3S_Q3G_k3150_diode:
                    min = .55; max = .75; break;
                case MeasurementType.Q3G_Q3D_voltage:
                    min = 1.8; max = 2.1; break;
                case MeasurementType.VbPri_gnd_shorted:
                    min = 0; max = .1; break;
                case MeasurementType.Vbsec_gnd_shorted:
                    min = 0; max = .1; break;
                case MeasurementType.VbPri_voltage:
                    min = 14; max = 18; break;
                case MeasurementType.VbSec_voltage:
                    min = 13; max = 17; break;
                // Any type without its own case gets a window from 0 to 0, so any nonzero Value
                // counts as out of range and exactly 0 counts as in range.
                default:
                    min = 0; max = 0;
                    break;
            }

            // Both bounds are inclusive. A NaN Value fails both comparisons, so it is reported as
            // in range.
            if (Value > max || Value < min)
            {
                return true;
            }
            else 
            {
                return false;
            }
        }
    }
}
