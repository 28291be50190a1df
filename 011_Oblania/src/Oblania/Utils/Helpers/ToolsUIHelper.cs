/*
 * Clamps a double into min..max: values below min become min, values above max become max, and all
 * others pass through unchanged.
 */
using System;
using System.Windows;

namespace Oblania.Utils.Helpers
{
    public static class ToolsUIHelper
    {
        public static double Clamp(this double value, double min, double max)
        {
            if (value.CompareTo(min) < 0)
                value = min;
            else if (value.CompareTo(max) > 0)
                value = max;

            return value;
        }
    }
}
