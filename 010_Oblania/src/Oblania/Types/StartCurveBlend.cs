using System;

#pragma warning disable 1591

namespace Oblania.Types
{
    /// <summary>
    /// This only wraps a SplineCurve. The bytes are exactly those of the curve, with no header.
    /// </summary>
    public class LinearCurveReport: IRegionCodec
    {
        private SplineCurve _curve;
        /// <summary>
        /// Blend curve
        /// </summary>
        public SplineCurve Curve
        {
            get { return _curve; }
            set { _curve = value; }
        }
        
        public LinearCurveReport()
        {
            
            // The curve must exist before Deserialize, which fills it in place.
            _curve = new SplineCurve();
        }
        
        public LinearCurveReport(SplineCurve curve)
        {
            // The curve is stored by reference. A null curve makes every serialization member
            // throw.
            _curve = curve;
        }
        
        /// <summary>
        /// Method to convert a composite class to a byte array
        /// </summary>
        /// <returns>Byte array</returns>
        public byte[] ToBytes()
        {
            // The buffer length comes from SerialLength, so it depends only on what the curve's
            // GetSize reports.
            byte[] bytes = new byte[SerialLength()];
            Serialize(bytes, 0);
            return bytes;    
        }
        
        /// <summary>
        /// Serialize a composite class 
        /// </summary>
        /// <param name="buffer">Byte array</param>
        /// <param name="offset">Offset into byte array</param>
        /// <returns>Updated offset into byte array</returns>
        public int Serialize(byte[] buffer, int offset)
        {
            // The output is written straight from the curve, so the offset returned is whatever
            // the curve advances it to.
            offset = Curve.WriteTo(buffer, offset);
            return offset;
        }
        
        /// <summary>
        /// Method to convert a byte array to a composite class 
        /// </summary>
        /// <param name="data">Byte array</param>
        /// <returns>LinearCurveReport</returns>
        public static LinearCurveReport FromBytes(byte[] data)
        {
             return FromBytesAt(data, 0);
        }
        
                /// <summary>
        /// Method to convert a byte array to a composite class 
        /// </summary>
        /// <param name="data">Byte array</param>
        /// <param name="offset">Offset into byte array</param>
        /// <returns>LinearCurveReport</returns>
        public static LinearCurveReport FromBytesAt(byte[] data, int offset)
        {
            LinearCurveReport packet = new LinearCurveReport();
            packet.Deserialize(data, offset);
            return packet;
        }
        
        /// <summary>
        /// Deserialize a composite class 
        /// </summary>
        /// <param name="buffer">Byte array</param>
        /// <param name="offset">Offset into byte array</param>
        /// <returns>Updated offset into byte array</returns>
        public int Deserialize(byte[] buffer, int offset)
        {
            // Reading does not check the buffer length here. Any bounds behaviour belongs to the
            // curve's ReadFrom.
            offset = Curve.ReadFrom(buffer, offset);
            return offset;
        }
        
        /// <summary>
        /// Size of serialization in bytes
        /// </summary>
        public int SerialLength()
        {
            int size = 0;
            size += Curve.GetSize();
            return size;
        }
        
        public override string ToString()
        {
            string str = "{";
            str += "curve: ";
            str += Curve.ToString();
            str += "}\n";
            return str;
        }
    }
    
    /// <summary>
    /// This is the same wrapper pattern as above, over a BrightnessCurve, with no header bytes.
    /// </summary>
    public class StepCurveReport: IRegionCodec
    {
        private BrightnessCurve _curve;
        /// <summary>
        /// Blend curve
        /// </summary>
        public BrightnessCurve Curve
        {
            get { return _curve; }
            set { _curve = value; }
        }
        
        public StepCurveReport()
        {
            
            // It is preallocated so that Deserialize can fill it in place.
            _curve = new BrightnessCurve();
        }
        
        public StepCurveReport(BrightnessCurve curve)
        {
            _curve = curve;
        }
        
        /// <summary>
        /// Method to convert a composite class to a byte array
        /// </summary>
        /// <returns>Byte array</returns>
        public byte[] ToBytes()
        {
            byte[] bytes = new byte[SerialLength()];
            Serialize(bytes, 0);
            return bytes;    
        }
        
        /// <summary>
        /// Serialize a composite class 
        /// </summary>
        /// <param name="buffer">Byte array</param>
        /// <param name="offset">Offset into byte array</param>
        /// <returns>Updated offset into byte array</returns>
        public int Serialize(byte[] buffer, int offset)
        {
            // The wire form is the curve's own encoding, unchanged.
            offset = Curve.WriteTo(buffer, offset);
            return offset;
        }
        
        /// <summary>
        /// Method to convert a byte array to a composite class 
        /// </summary>
        /// <param name="data">Byte array</param>
        /// <returns>StepCurveReport</returns>
        public static StepCurveReport FromBytes(byte[] data)
        {
             return FromBytesAt(data, 0);
        }
        
                /// <summary>
        /// Method to convert a byte array to a composite class 
        /// </summary>
        /// <param name="data">Byte array</param>
        /// <param name="offset">Offset into byte array</param>
        /// <returns>StepCurveReport</returns>
        public static StepCurveReport FromBytesAt(byte[] data, int offset)
        {
            StepCurveReport packet = new StepCurveReport();
            packet.Deserialize(data, offset);
            return packet;
        }
        
        /// <summary>
        /// Deserialize a composite class 
        /// </summary>
        /// <param name="buffer">Byte array</param>
        /// <param name="offset">Offset into byte array</param>
        /// <returns>Updated offset into byte array</returns>
        public int Deserialize(byte[] buffer, int offset)
        {
            offset = Curve.ReadFrom(buffer, offset);
            return offset;
        }
        
        /// <summary>
        /// Size of serialization in bytes
        /// </summary>
        public int SerialLength()
        {
            int size = 0;
            // The size equals the curve size exactly, so switching the curve type changes the
            // message length.
            size += Curve.GetSize();
            return size;
        }
        
        public override string ToString()
        {
            string str = "{";
            str += "curve: ";
            str += Curve.ToString();
            str += "}\n";
            return str;
        }
    }
    
    /// <summary>
    /// This is the same wrapper pattern over a ChromaticityCurve, despite the class name.
    /// </summary>
    public class ExponentialCurveReport: IRegionCodec
    {
        private ChromaticityCurve _curve;
        /// <summary>
        /// Blend curve
        /// </summary>
        public ChromaticityCurve Curve
        {
            get { return _curve; }
            set { _curve = value; }
        }
        
        public ExponentialCurveReport()
        {
            
            // It is preallocated so that Deserialize can fill it in place.
            _curve = new ChromaticityCurve();
        }
        
        public ExponentialCurveReport(ChromaticityCurve curve)
        {
            _curve = curve;
        }
        
        /// <summary>
        /// Method to convert a composite class to a byte array
        /// </summary>
        /// <returns>Byte array</returns>
        public byte[] ToBytes()
        {
            byte[] bytes = new byte[SerialLength()];
            Serialize(bytes, 0);
            return bytes;    
        }
        
        /// <summary>
        /// Serialize a composite class 
        /// </summary>
        /// <param name="buffer">Byte array</param>
        /// <param name="offset">Offset into byte array</param>
        /// <returns>Updated offset into byte array</returns>
        public int Serialize(byte[] buffer, int offset)
        {
            // The curve bytes are emitted as they are, with no length prefix, so a reader must
            // know the curve type beforehand.
            offset = Curve.WriteTo(buffer, offset);
            return offset;
        }
        
        /// <summary>
        /// Method to convert a byte array to a composite class 
        /// </summary>
        /// <param name="data">Byte array</param>
        /// <returns>ExponentialCurveReport</returns>
        public static ExponentialCurveReport FromBytes(byte[] data)
        {
             return FromBytesAt(data, 0);
        }
        
                /// <summary>
        /// Method to convert a byte array to a composite class 
        /// </summary>
        /// <param name="data">Byte array</param>
        /// <param name="offset">Offset into byte array</param>
        /// <returns>ExponentialCurveReport</returns>
        public static ExponentialCurveReport FromBytesAt(byte[] data, int offset)
        {
            ExponentialCurveReport packet = new ExponentialCurveReport();
            packet.Deserialize(data, offset);
            return packet;
        }
        
        /// <summary>
        /// Deserialize a composite class 
        /// </summary>
        /// <param name="buffer">Byte array</param>
        /// <param name="offset">Offset into byte array</param>
        /// <returns>Updated offset into byte array</returns>
        public int Deserialize(byte[] buffer, int offset)
        {
            offset = Curve.ReadFrom(buffer, offset);
            return offset;
        }
        
        /// <summary>
        /// Size of serialization in bytes
        /// </summary>
        public int SerialLength()
        {
            int size = 0;
            // The size equals the curve size exactly.
            size += Curve.GetSize();
            return size;
        }
        
        public override string ToString()
        {
            string str = "{";
            str += "curve: ";
            str += Curve.ToString();
            str += "}\n";
            return str;
        }
    }
    
    /// <summary>
    /// Four 16-bit fields in fixed order make a constant 8 bytes.
    /// </summary>
    public class DimmerLevels 
    {
        private ushort _dtwId;
        private ushort _dimId;
        private ushort _brightness;
        private ushort _whiteLevel;
        /// <summary>
        /// Delivery Time Window
        /// </summary>
        public ushort DtwId
        {
            get { return _dtwId; }
            set { _dtwId = value; }
        }
        
        /// <summary>
        /// Dim Timeout interval
        /// </summary>
        public ushort DimId
        {
            get { return _dimId; }
            set { _dimId = value; }
        }
        
        /// <summary>
        /// User's Choice of Brightness
        /// </summary>
        public ushort Brightness
        {
            get { return _brightness; }
            set { _brightness = value; }
        }
        
        /// <summary>
        /// User's Choice of White Level
        /// </summary>
        public ushort WhiteLevel
        {
            get { return _whiteLevel; }
            set { _whiteLevel = value; }
        }
        
        public DimmerLevels()
        {
        }
        
        public DimmerLevels(ushort dtwId, ushort dimId, ushort brightness, ushort whiteLevel)
        {
            _dtwId = dtwId;
            _dimId = dimId;
            _brightness = brightness;
            _whiteLevel = whiteLevel;
        }
        
        /// <summary>
        /// Method to convert a composite class to a byte array
        /// </summary>
        /// <returns>Byte array</returns>
        public byte[] ToBytes()
        {
            byte[] bytes = new byte[GetSize()];
            WriteTo(bytes, 0);
            return bytes;    
        }
        
        /// <summary>
        /// Method to serialize a composite class
        /// </summary>
        /// <param name="buffer">Byte array</param>
        /// <param name="offset">Offset into byte array</param>
        /// <returns>Updated offset into byte array</returns>
        public int WriteTo(byte[] buffer, int offset)
        {
            // The write order is DtwId, DimId, Brightness, WhiteLevel. ReadFrom must use the same
            // order, because the fields have the same type and a swap would go unnoticed.
            offset = PrimitiveCodec.WriteUInt16(buffer, offset, DtwId);
            offset = PrimitiveCodec.WriteUInt16(buffer, offset, DimId);
            offset = PrimitiveCodec.WriteUInt16(buffer, offset, Brightness);
            offset = PrimitiveCodec.WriteUInt16(buffer, offset, WhiteLevel);
            return offset;
        }
        
        /// <summary>
        /// Method to convert a byte array to a composite class 
        /// </summary>
        /// <param name="data">Byte array</param>
        /// <returns>DimmerLevels</returns>
        public static DimmerLevels FromBytes(byte[] data)
        {
             return FromBytesAt(data, 0);
        }
        
                /// <summary>
        /// Method to convert a byte array to a composite class 
        /// </summary>
        /// <param name="data">Byte array</param>
        /// <param name="offset">Offset into byte array</param>
        /// <returns>DimmerLevels</returns>
        public static DimmerLevels FromBytesAt(byte[] data, int offset)
        {
            DimmerLevels packet = new DimmerLevels();
            packet.ReadFrom(data, offset);
            return packet;
        }
        
        /// <summary>
        /// Deserialize a composite class 
        /// </summary>
        /// <param name="buffer">Byte array</param>
        /// <param name="offset">Offset into byte array</param>
        /// <returns>Updated offset into byte array</returns>
        public int ReadFrom(byte[] buffer, int offset)
        {
            offset = PrimitiveCodec.ReadUInt16(buffer, offset, out _dtwId);
            offset = PrimitiveCodec.ReadUInt16(buffer, offset, out _dimId);
            offset = PrimitiveCodec.ReadUInt16(buffer, offset, out _brightness);
            offset = PrimitiveCodec.ReadUInt16(buffer, offset, out _whiteLevel);
            return offset;
        }
        
        /// <summary>
        /// Size of serialization in bytes
        /// </summary>
        public int GetSize()
        {
            // This is 4 × 2, which gives 8 bytes whatever the values are.
            int size = 0;
            size += 2;
            size += 2;
            size += 2;
            size += 2;
            return size;
        }
        
        public override string ToString()
        {
            string str = "{";
            str += "dtwId: ";
            str += "0x" + DtwId.ToString("x4");
            str += ", ";
            str += "dimId: ";
            str += "0x" + DimId.ToString("x4");
            str += ", ";
            str += "brightness: ";
            // Brightness prints as 4 hex digits, so 255 shows as 0x00ff.
            str += "0x" + Brightness.ToString("x4");
            str += ", ";
            str += "whiteLevel: ";
            str += "0x" + WhiteLevel.ToString("x4");
            str += "}\n";
            return str;
        }
    }
}
