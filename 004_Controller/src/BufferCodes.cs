/*
 * Declares a nested enum of key codes in which every member's name repeats its own numeric value.
 */
using static Oblania.Types.GeneratedRecords;

public class BufferCodes
{
    public enum KeyCode
    {
        /// <summary>
        /// Members are not listed in numeric order, so declaration position carries no meaning;
        /// only the assigned values do.
        /// </summary>
        Key268 = 268,
        Key269 = 269,
        Key270 = 270,
        Key271 = 271,
        Key273 = 273,
        Key266 = 266,
        Key208 = 208,
        Key112 = 112,
        Key134 = 134,
        Key150 = 150,
        Key166 = 166,
        Key70 = 70,
        Key94 = 94,
        Key262 = 262,
        Key324 = 324,
        Key326 = 326,
        Key572 = 572,
        Key574 = 574,
        Key598 = 598,
        Key656 = 656,
    }
}
