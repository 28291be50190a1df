/* using statements */
using System;
using System.Collections.Generic;
using System.Linq;

/* type definitions */

public class PublishInfo
{
  private LightSettings image;
  private BrightnessCurve dimTable;
  private SplineCurve vlsTable;
  private ushort columns;
  private ushort rows;
  private ushort layers;
  
  public LightSettings Image { get { return image; } }
  public BrightnessCurve DimTable { get { return dimTable; } }
  public SplineCurve VlsTable { get { return vlsTable; } }
  public ushort Columns { get { return columns; } }
  public ushort Rows { get { return rows; } }
  public ushort Layers { get { return layers; } }
  
  /// <summary>
  /// Flags follow which tables are present. With no dim table and a VLS table the result is
  /// FactoryDim | Dtw | Brightness | WhiteLevel; with neither table it is FactoryDim | Vls.
  /// </summary>
  public EnumCodec.PublishOptions Options
  {
    get
    {
      EnumCodec.PublishOptions po = EnumCodec.PublishOptions.kPublishOption_None;
      
      if (DimTable == null)
        po |= EnumCodec.PublishOptions.kPublishOption_FactoryDim;
      else
        po |= EnumCodec.PublishOptions.kPublishOption_Dim;
      
      if (VlsTable == null)
        po |= EnumCodec.PublishOptions.kPublishOption_Vls;
      else
      {
        po |= EnumCodec.PublishOptions.kPublishOption_Dtw;
        po |= EnumCodec.PublishOptions.kPublishOption_Brightness;
        po |= EnumCodec.PublishOptions.kPublishOption_WhiteLevel;
      }
      
      return po;
    }
  }
  
  /// <summary>
  /// Curves are taken directly from settings. The image gets default Coordinates, the settings'
  /// brightness and white level, and a power-on state.
  /// </summary>
  public PublishInfo(ushort columns, ushort rows, ushort layers, WarmDimSettings settings)
  {
    this.columns = columns;
    this.rows = rows;
    this.layers = layers;
    dimTable = settings.DimCurve;
    vlsTable = settings.DimToWarm;
    image = new LightSettings(new Coordinates(), settings.Brightness, settings.WhiteLevel, new PowerStateRecord(EnumCodec.PowerState.kPowerStateType_PowerOn));
  }
  /// <summary>
  /// This form leaves both tables null and columns, rows and layers at 0, so Options reports
  /// FactoryDim | Vls.
  /// </summary>
  public PublishInfo(LightSettings settings)
  {
    image = settings;
    dimTable = null;
    vlsTable = null;
  }
  /// <summary>
  /// Compares only the fields that the present tables make relevant. pm and both Image values must
  /// be non-null.
  /// </summary>
  public Boolean IsSameAs(PublishInfo pm)
  {
    if(pm.DimTable != null || DimTable != null)
    {
      // Reached when either side has a dim table. arraysAreEqual fails if only one side has it,
      // and Columns is compared only in this case.
      if(!arraysAreEqual(pm.DimTable, DimTable) || pm.Columns != Columns)
        return false;
    }
    
    if(pm.VlsTable != null || VlsTable != null)
    {
      if(!arraysAreEqual(pm.VlsTable, VlsTable) || pm.Rows != Rows)
        return false;
    }
    else if(pm.Image.Chromaticity.X != Image.Chromaticity.X || pm.Image.Chromaticity.Y != Image.Chromaticity.Y)
      return false;
    
    // Layers is compared only when pm has both tables; this object's own tables are not looked at
    // here.
    if (pm.DimTable != null && pm.VlsTable != null && pm.Layers != Layers)
      return false;
    
    // Brightness and white level are compared in every case that reaches this point.
    if(pm.Image.Brightness.Value != Image.Brightness.Value || pm.Image.WhiteLevel.Value != Image.WhiteLevel.Value)
      return false;
      
    return true;
  }
  
  private static Boolean arraysAreEqual(BrightnessCurve a, BrightnessCurve b)
  {
    if (a == null && b == null)
      return true;

    // The lengths of both arrays are checked before the loops, so indexing b with a's length stays
    // in range.
    if (a == null || b == null || a.Knots.Length != b.Knots.Length || a.BrightnessCodes.Length != b.BrightnessCodes.Length)
      return false;
      
    for ( int i = 0 ; i < a.Knots.Length ; i++ ) {
      if ( a.Knots[i] != b.Knots[i] ) {
        return false;
      }
    }
    for ( int i = 0 ; i < a.BrightnessCodes.Length ; i++ ) {
      if ( a.BrightnessCodes[i] != b.BrightnessCodes[i] ) {
        return false;
      }
    }

    return true;
  }
  
  private static Boolean arraysAreEqual(SplineCurve a, SplineCurve b)
  {
    if (a == null && b == null)
      return true;

    if (a == null || b == null || a.Knots.Length != b.Knots.Length || 
        a.XCoeffs.Length != b.XCoeffs.Length || a.YCoeffs.Length != b.YCoeffs.Length)
      return false;
      
    for ( int i = 0 ; i < a.Knots.Length ; i++ ) {
      if ( a.Knots[i] != b.Knots[i] ) {
        return false;
      }
    }
    for ( int i = 0 ; i < a.XCoeffs.Length ; i++ ) {
      if ( a.XCoeffs[i] != b.XCoeffs[i] ) {
        return false;
      }
    }
    for ( int i = 0 ; i < a.YCoeffs.Length ; i++ ) {
      if ( a.YCoeffs[i] != b.YCoeffs[i] ) {
        return false;
      }
    }
    
    return true;
  }
}

public static class SingleExtensions
{
  /// <summary>
  /// Wraps one item in a one-element sequence: 5.AsSingleton() yields { 5 }, and a null item still
  /// gives one element.
  /// </summary>
  public static IEnumerable<T> AsSingleton<T>(this T item)
  {
      return Enumerable.Repeat(item, 1);
  }
}
