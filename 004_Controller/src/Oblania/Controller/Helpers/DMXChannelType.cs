/*
 * Numeric codes for DMX channel roles and DMX fixture layouts, with no logic. Channel roles run
 * from 0x0 to 0xC and each has a Description label; fixture types have no labels.
 */
namespace Oblania.Controller.Helpers
{
	/// <summary>
	/// Members are single letters except CCT, Duv and MasterI, and the Description attribute gives
	/// the readable name of each.
	/// </summary>
	public enum DMXChannelType
	{
		[System.ComponentModel.Description("Red")]
		R = 0x0,
		[System.ComponentModel.Description("Green")]
		G = 0x1,
		[System.ComponentModel.Description("Blue")]
		B = 0x2,
		[System.ComponentModel.Description("Amber")]
		A = 0x3,
		[System.ComponentModel.Description("White")]
		W = 0x4,
		[System.ComponentModel.Description("X")]
		X = 0x5,
		[System.ComponentModel.Description("Y")]
		Y = 0x6,
		[System.ComponentModel.Description("Vibrancy")]
		V = 0x7,
		[System.ComponentModel.Description("CCT")]
		CCT = 0x8,
		[System.ComponentModel.Description("Duv")]
		Duv = 0x9,
		[System.ComponentModel.Description("Intensity")]
		I = 0xA,
		[System.ComponentModel.Description("FadeTime")]
		F = 0xB,
		[System.ComponentModel.Description("MasterI")]
		MasterI = 0xC,
	}

	/// <summary>
	/// Codes 0x00 to 0x1F follow a grid: adding 0x8 gives the f variant and adding 0x10 gives the
	/// 16-bit one, so rgb8bit 0x0 pairs with rgbf8bit 0x8 and rgb16bit 0x10. From 0x20 on, layouts
	/// come in runs of four (8bit, f8bit, 16bit, f16bit), for example xyiv at 0x20 to 0x23.
	/// </summary>
	public enum DmxFixtureTypes
	{
		rgb8bit = 0x0,
		rgbi8bit = 0x1,
		rgbw8bit = 0x2,
		rgbwi8bit = 0x3,
		cctDuvI8bit = 0x4,
		cct8bit = 0x5,
		cctI8bit = 0x6,
		I8bit = 0x7,
		rgbf8bit = 0x8,
		rgbif8bit = 0x9,
		rgbwf8bit = 0xA,
		rgbwif8bit = 0xB,
		cctDuvIf8bit = 0xC,
		cctf8bit = 0xD,
		cctIf8bit = 0xE,
		If8bit = 0xF,
		rgb16bit = 0x10,
		rgbi16bit = 0x11,
		rgbw16bit = 0x12,
		rgbwi16bit = 0x13,
		cctDuvI16bit = 0x14,
		cct16bit = 0x15,
		cctI16bit = 0x16,
		I16bit = 0x17,
		rgbf16bit = 0x18,
		rgbif16bit = 0x19,
		rgbwf16bit = 0x1A,
		rgbwif16bit = 0x1B,
		cctDuvIf16bit = 0x1C,
		cctf16bit = 0x1D,
		cctIf16bit = 0x1E,
		If16bit = 0x1F,
		xyiv8bit = 0x20,
		xyivf8bit = 0x21,
		xyiv16bit = 0x22,
		xyivf16bit = 0x23,
		cctduviv8bit = 0x24,
		cctduvivf8bit = 0x25,
		cctduviv16bit = 0x26,
		cctduvivf16bit = 0x27,
		cctiv8bit = 0x28,
		cctivf8bit = 0x29,
		cctiv16bit = 0x2A,
		cctivf16bit = 0x2B,
		cctv8bit = 0x2C,
		cctvf8bit = 0x2D,
		cctv16bit = 0x2E,
		cctvf16bit = 0x2F,
		iv8bit = 0x30,
		ivf8bit = 0x31,
		iv16bit = 0x32,
		ivf16bit = 0x33,
		v8bit = 0x34,
		vf8bit = 0x35,
		v16bit = 0x36,
		vf16bit = 0x37,
		masterI8bit = 0x38,
		masterIf8bit = 0x39,
		masterI16bit = 0x3A,
		masterIf16bit = 0x3B,
		rgba8bit = 0x3C,
		rgbaf8bit = 0x3D,
		rgba16bit = 0x3E,
		rgbaf16bit = 0x3F,
		rgbai8bit = 0x40,
		rgbaif8bit = 0x41,
		rgbai16bit = 0x42,
		rgbaif16bit = 0x43,
		scaledI8bit = 0x44,
		scaledIf8bit = 0x45,
		scaledI16bit = 0x46,
		scaledIf16bit = 0x47,
		playcontent = 0x48,
		/// <summary>
		/// Implicit, so it follows playcontent as 0x49.
		/// </summary>
		SingleChannelDefault,
	}
}
