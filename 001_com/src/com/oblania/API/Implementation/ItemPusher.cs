/*
 * Extends IPAN with a method that passes virtual keypad descriptions, each a name plus buttons
 * carrying three integer addresses, on to the concrete PAN for pushing.
 */
using com.oblania.API.Model;
using com.oblania.API.Model.Entities;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace com.oblania.API.Implementation
{
    public static class ItemPusher
    {
        public static async Task PushKeypadsAsync(this IPAN pan, IEnumerable<VirtualKeypadInfo> keypads)
        {
            // The pan argument must be a concrete PAN: for any other IPAN the as-cast yields null
            // and the call throws NullReferenceException.
            await (pan as PAN).PushKeypadsInternalAsync(keypads);
        }

    }

    public class VirtualKeypadInfo
    {
        public string Name { get; set; }
        public IEnumerable<VirtualKeypadButton> Buttons { get; set; }
    }

    public class VirtualKeypadButton
    {
        public string Name { get; set; }
        public int Address { get; set; }
        public int SceneAddress { get; set; }
        public int MasterGroupAddress { get; set; }
    }
}
