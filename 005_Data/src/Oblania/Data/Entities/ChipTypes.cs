/*
 * Lists five chip kinds; General is the last value, numbered 4.
 */
using Oblania.Data.Entities.Interfaces;

namespace Oblania.Data.Entities
{
    public enum ChipTypes
    {
        EM3585,
        KL15,
        iMX28,
        K3150,
        General,
    }
}
