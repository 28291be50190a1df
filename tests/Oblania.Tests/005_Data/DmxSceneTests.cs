using Oblania.Controller.Helpers;
using Oblania.Data.Entities;
using Xunit;

namespace Oblania.Tests.Data
{
    /// <summary>The DMX values a scene state sends to a DMX fixture, as the publish and the preview build them.</summary>
    public class DmxSceneTests
    {
        [Fact]
        public void A_DMX_scene_scales_the_stored_16_bit_values_to_the_fixtures_bit_size()
        {
            // The scene editor stores a value of 200 on an 8-bit channel as 200 * 256.
            var values = new DMXOutputValues { Red = 200 * 256, Intensity = 0x1234 };

            DmxOutputValues eightBit = values.GetGeneratedDMXValues(EnumCodec.SetLampStateOptions.All, DmxFixtureTypes.rgb8bit);
            DmxOutputValues sixteenBit = values.GetGeneratedDMXValues(EnumCodec.SetLampStateOptions.All, DmxFixtureTypes.rgb16bit);

            Assert.Equal(200, eightBit.hue);
            Assert.Equal(0x12, eightBit.intensity);
            Assert.Equal(200 * 256, sixteenBit.hue);
            Assert.Equal(0x1234, sixteenBit.intensity);
        }
    }
}
