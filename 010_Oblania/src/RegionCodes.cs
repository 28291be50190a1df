/* using statements */
using System;

/* type definitions */

public class RegionCodes
{
  /// <summary>
  /// Address boundaries for the KL15 layout. Each Alt member has the same value as its counterpart
  /// (both TokenEnd entries are 0x1F800, for example), so they compare equal.
  /// </summary>
  public enum Kl15Region : int
  {
    BootloaderStateBeginKl15 = 0x2400,
    BootloaderStateEndKl15 = 0x2800,
    /// <summary>
    /// Two Begin/End pairs are given. The flash config values differ by 0x410 − 0x400 = 16, and the
    /// bootloader state values by 0x2800 − 0x2400 = 0x400 = 1024.
    /// </summary>
    FlashConfigBeginKl15 = 0x400,
    FlashConfigEndKl15 = 0x410,
    BootloaderStateEndKl15Alt = 0x2800,
    AppVectorTableEndKl15 = 0x28C0,
    AppVectorTableEndKl15Alt = 0x28C0,
    AppTextEndKl15 = 0x1B000,
    AppTextEndKl15Alt = 0x1B000,
    ShowDataEndKl15 = 0x1F000,
    ShowDataEndKl15Alt = 0x1F000,
    TokenEndKl15 = 0x1F800,
    TokenEndKl15Alt = 0x1F800,
    ColorTuneBackupAEndKl15 = 0x1FC00,
    ColorTuneBackupAEndKl15Alt = 0x1FC00,
    ColorTuneBackupBEndKl15 = 0x20000,
    /// <summary>
    /// The Data bounds are far above the other values but below 0x7FFFFFFF, so they still fit the
    /// int underlying type.
    /// </summary>
    DataBeginKl15 = 0x1FFFF000,
    DataEndKl15 = 0x20003000
  }
  
  /// <summary>
  /// Same scheme for EFM32, with Alt members again duplicating values. Here the bootloader state
  /// begin and end differ by 0x800 = 2048.
  /// </summary>
  public enum Efm32Region : int
  {
    BootloaderStateBeginEfm32 = 0x00002800,
    BootloaderStateEndEfm32 = 0x00003000,
    BootloaderStateEndEfm32Alt = 0x00003000,
    AppVectorTableEndEfm32 = 0x000030C0,
    AppVectorTableEndEfm32Alt = 0x000030C0,
    FlashConfigEndEfm32 = 0x000030DC,
    FlashConfigEndEfm32Alt = 0x000030DC,
    AppTextEndEfm32 = 0x00023000,
    AppTextEndEfm32Alt = 0x00023000,
    ShowDataEndEfm32 = 0x0003E000,
    ShowDataEndEfm32Alt = 0x0003E000,
    TokenEndEfm32 = 0x0003F000,
    TokenEndEfm32Alt = 0x0003F000,
    ColorTuneBackupAEndEfm32 = 0x0003F800,
    ColorTuneBackupAEndEfm32Alt = 0x0003F800,
    ColorTuneBackupBEndEfm32 = 0x00040000,
    DataBeginEfm32 = 0x20000000,
    DataEndEfm32 = 0x20007FFF
  }

  
  /// <summary>Static Routines for RegionCodes::Kl15Region</summary>
  public static int ReadKl15Region( byte[] buf , int offset , out Kl15Region val ) {
    UInt32 vc;
    // Big-endian: the bytes 00 01 B0 00 give 0x1B000, which is AppTextEndKl15. A value with no
    // member is kept as is, without any check.
    vc  = (UInt32)((((uint)buf[offset++] << 8 | (uint)buf[offset++]) << 8 | (uint)buf[offset++] ) << 8 | (uint)buf[offset++])  ;
    val = (Kl15Region)vc;
    return offset;
  }
  public static int WriteKl15Region( byte[] buf , int offset , Kl15Region val ) {
    // Inverse of the read: 0x20003000 (DataEndKl15) is written as 20 00 30 00.
    UInt32 vc; vc = (UInt32)val;
    buf[offset++] = (byte)((vc >> 24) & 0xFF);
    buf[offset++] = (byte)((vc >> 16) & 0xFF);
    buf[offset++] = (byte)((vc >>  8) & 0xFF);
    buf[offset++] = (byte)((vc)       & 0xFF);
    return offset;
  }
  /// <summary>
  /// Every value takes 4 bytes, so val is not used.
  /// </summary>
  public static int GetKl15RegionSize( Kl15Region val ) {
    return 4;
  }
  public static string Kl15RegionName ( Kl15Region val ) {
    // Only non-Alt members have case labels. Because each Alt equals its partner, an Alt value
    // such as BootloaderStateEndKl15Alt gets the partner's name.
    switch (val) {
      case  Kl15Region.BootloaderStateBeginKl15 : return "kRegion_BootloaderStateBegin_KL15";
      case  Kl15Region.BootloaderStateEndKl15 : return "kRegion_BootloaderStateEnd_KL15";
      case  Kl15Region.FlashConfigBeginKl15 : return "kRegion_FlashConfigBegin_KL15";
      case  Kl15Region.FlashConfigEndKl15 : return "kRegion_FlashConfigEnd_KL15";
      case  Kl15Region.AppVectorTableEndKl15 : return "kRegion_AppVectorTableEnd_KL15";
      case  Kl15Region.AppTextEndKl15 : return "kRegion_AppTextEnd_KL15";
      case  Kl15Region.ShowDataEndKl15 : return "kRegion_ShowDataEnd_KL15";
      case  Kl15Region.TokenEndKl15 : return "kRegion_TokenEnd_KL15";
      case  Kl15Region.ColorTuneBackupAEndKl15 : return "kRegion_ColorTuneBackupAEnd_KL15";
      case  Kl15Region.ColorTuneBackupBEndKl15 : return "kRegion_ColorTuneBackupBEnd_KL15";
      case  Kl15Region.DataBeginKl15 : return "kRegion_DataBegin_KL15";
      case  Kl15Region.DataEndKl15 : return "kRegion_DataEnd_KL15";
      // Values with no member, such as 0x1234, map to "unknown".
      default :
        return "unknown";
    }
  }
  
  
  /// <summary>Static Routines for RegionCodes::Efm32Region</summary>
  public static int ReadEfm32Region( byte[] buf , int offset , out Efm32Region val ) {
    UInt32 vc;
    // Read the same way as KL15: 00 04 00 00 gives 0x40000, which is ColorTuneBackupBEndEfm32.
    vc  = (UInt32)((((uint)buf[offset++] << 8 | (uint)buf[offset++]) << 8 | (uint)buf[offset++] ) << 8 | (uint)buf[offset++])  ;
    val = (Efm32Region)vc;
    return offset;
  }
  public static int WriteEfm32Region( byte[] buf , int offset , Efm32Region val ) {
    // Written most significant byte first, so DataEndEfm32 (0x20007FFF) becomes 20 00 7F FF.
    UInt32 vc; vc = (UInt32)val;
    buf[offset++] = (byte)((vc >> 24) & 0xFF);
    buf[offset++] = (byte)((vc >> 16) & 0xFF);
    buf[offset++] = (byte)((vc >>  8) & 0xFF);
    buf[offset++] = (byte)((vc)       & 0xFF);
    return offset;
  }
  /// <summary>
  /// Fixed 4 bytes for every value.
  /// </summary>
  public static int GetEfm32RegionSize( Efm32Region val ) {
    return 4;
  }
  public static string Efm32RegionName ( Efm32Region val ) {
    // As with KL15, Alt values are printed under their partner's name; TokenEndEfm32Alt gives
    // "kRegion_TokenEnd_EFM32".
    switch (val) {
      case  Efm32Region.BootloaderStateBeginEfm32 : return "kRegion_BootloaderStateBegin_EFM32";
      case  Efm32Region.BootloaderStateEndEfm32 : return "kRegion_BootloaderStateEnd_EFM32";
      case  Efm32Region.AppVectorTableEndEfm32 : return "kRegion_AppVectorTableEnd_EFM32";
      case  Efm32Region.FlashConfigEndEfm32 : return "kRegion_FlashConfigEnd_EFM32";
      case  Efm32Region.AppTextEndEfm32 : return "kRegion_AppTextEnd_EFM32";
      case  Efm32Region.ShowDataEndEfm32 : return "kRegion_ShowDataEnd_EFM32";
      case  Efm32Region.TokenEndEfm32 : return "kRegion_TokenEnd_EFM32";
      case  Efm32Region.ColorTuneBackupAEndEfm32 : return "kRegion_ColorTuneBackupAEnd_EFM32";
      case  Efm32Region.ColorTuneBackupBEndEfm32 : return "kRegion_ColorTuneBackupBEnd_EFM32";
      case  Efm32Region.DataBeginEfm32 : return "kRegion_DataBegin_EFM32";
      case  Efm32Region.DataEndEfm32 : return "kRegion_DataEnd_EFM32";
      default :
        return "unknown";
    }
  }
};
