/// <summary>
/// Holds one fixed-layout lamp telemetry record and converts it to and from a flat byte buffer.
/// Write and ReadFrom walk the same sequence: twenty scalar fields, then eleven fixed-length
/// arrays, each step advancing an offset returned by PrimitiveCodec, so the two methods must list
/// fields in identical order. GetSize returns the total as a sum of hard-coded byte counts, and
/// ToBytes uses it to size its buffer before Write fills it. Parse and ParseAt build an instance
/// with the default constructor, whose preallocated arrays ReadFrom then fills in place.
/// </summary>
public class LampTelemetry {
	/// <summary>
	/// These are element counts for the array fields, not byte counts. The constructor, Write,
	/// ReadFrom and ToString all loop to these values, while GetSize repeats the byte totals as
	/// literals, so changing a value here also means changing the matching literal in GetSize.
	/// </summary>
	public const uint CurrentOutputLumensLength = 4;

	public const uint RawCalculatedLumensLength = 4;

	public const uint GdacIndexLength = 5;

	public const uint GdacLength = 5;

	public const uint IdacLength = 5;

	public const uint PwmLength = 5;

	public const uint PrimaryXyLength = 10;

	public const uint VfLength = 6;

	public const uint PhotocurrentLength = 5;

	public const uint ColortuneRatiosLength = 5;

	public const uint MeasuredExpectedRadianceLength = 10;

    /// <summary>
    /// Scalar fields are declared in the order Write emits them and ReadFrom consumes them; per
    /// GetSize, a ushort takes 2 bytes, a uint 4 and a byte 1.
    /// </summary>
    private ushort ptat;

    private byte dimmerStatus;

    private uint cumulativeOnTime;

    private uint cumulativeWattHrs;

    private ushort powerCycleCount;

    private ushort netBrightness;

    private ushort brightness;

    private ushort masterBrightness;

    private ushort desiredDimCount;

    private ushort pllDimCount;

    private ushort wantedX;

    private ushort wantedY;

    private ushort whiteSln;

    private ushort currentLumens;

    private ushort targetLumens;

    private ushort lumensSafetyModeFactor;

    private ushort powerLimit;

    private uint totalEmitterPower;

    private uint meanSquareAcInput;

    private uint acCrestFactor;

    /// <summary>
    /// After the default constructor runs, each array holds exactly the count given by its Length
    /// constant; ReadFrom writes into these arrays rather than replacing them.
    /// </summary>
    private ushort[] currentOutputLumens;

    private ushort[] rawCalculatedLumens;

    private byte[] gdacIndex;

    private byte[] gdac;

    private ushort[] idac;

    private ushort[] pwm;

    private ushort[] primaryXy;

    private ushort[] vf;

    private ushort[] photocurrent;

    private ushort[] colortuneRatios;

    private ushort[] measuredExpectedRadiance;

    /// <summary>
    /// Scalar properties read and write the backing fields directly with no range checks, so any
    /// value of the type is encoded as-is.
    /// </summary>
    public ushort Ptat {
        get { return this.ptat; }
        set { this.ptat = value; }
    }

    public byte DimmerStatus {
        get { return this.dimmerStatus; }
        set { this.dimmerStatus = value; }
    }

    public uint CumulativeOnTime {
        get { return this.cumulativeOnTime; }
        set { this.cumulativeOnTime = value; }
    }

    public uint CumulativeWattHrs {
        get { return this.cumulativeWattHrs; }
        set { this.cumulativeWattHrs = value; }
    }

    public ushort PowerCycleCount {
        get { return this.powerCycleCount; }
        set { this.powerCycleCount = value; }
    }

    public ushort NetBrightness {
        get { return this.netBrightness; }
        set { this.netBrightness = value; }
    }

    public ushort Brightness {
        get { return this.brightness; }
        set { this.brightness = value; }
    }

    public ushort MasterBrightness {
        get { return this.masterBrightness; }
        set { this.masterBrightness = value; }
    }

    public ushort DesiredDimCount {
        get { return this.desiredDimCount; }
        set { this.desiredDimCount = value; }
    }

    public ushort PllDimCount {
        get { return this.pllDimCount; }
        set { this.pllDimCount = value; }
    }

    public ushort WantedX {
        get { return this.wantedX; }
        set { this.wantedX = value; }
    }

    public ushort WantedY {
        get { return this.wantedY; }
        set { this.wantedY = value; }
    }

    public ushort WhiteSln {
        get { return this.whiteSln; }
        set { this.whiteSln = value; }
    }

    public ushort CurrentLumens {
        get { return this.currentLumens; }
        set { this.currentLumens = value; }
    }

    public ushort TargetLumens {
        get { return this.targetLumens; }
        set { this.targetLumens = value; }
    }

    public ushort LumensSafetyModeFactor {
        get { return this.lumensSafetyModeFactor; }
        set { this.lumensSafetyModeFactor = value; }
    }

    public ushort PowerLimit {
        get { return this.powerLimit; }
        set { this.powerLimit = value; }
    }

    public uint TotalEmitterPower {
        get { return this.totalEmitterPower; }
        set { this.totalEmitterPower = value; }
    }

    public uint MeanSquareAcInput {
        get { return this.meanSquareAcInput; }
        set { this.meanSquareAcInput = value; }
    }

    public uint AcCrestFactor {
        get { return this.acCrestFactor; }
        set { this.acCrestFactor = value; }
    }

    /// <summary>
    /// The array setters store the given reference without checking its length. Write, ReadFrom and
    /// ToString index up to the Length constant, so an array shorter than that makes them throw
    /// IndexOutOfRangeException and a null one a NullReferenceException; extra elements are
    /// ignored.
    /// </summary>
    public ushort[] CurrentOutputLumens {
        get { return this.currentOutputLumens; }
        set { this.currentOutputLumens = value; }
    }

    public ushort[] RawCalculatedLumens {
        get { return this.rawCalculatedLumens; }
        set { this.rawCalculatedLumens = value; }
    }

    public byte[] GdacIndex {
        get { return this.gdacIndex; }
        set { this.gdacIndex = value; }
    }

    public byte[] Gdac {
        get { return this.gdac; }
        set { this.gdac = value; }
    }

    public ushort[] Idac {
        get { return this.idac; }
        set { this.idac = value; }
    }

    public ushort[] Pwm {
        get { return this.pwm; }
        set { this.pwm = value; }
    }

    public ushort[] PrimaryXy {
        get { return this.primaryXy; }
        set { this.primaryXy = value; }
    }

    public ushort[] Vf {
        get { return this.vf; }
        set { this.vf = value; }
    }

    public ushort[] Photocurrent {
        get { return this.photocurrent; }
        set { this.photocurrent = value; }
    }

    public ushort[] ColortuneRatios {
        get { return this.colortuneRatios; }
        set { this.colortuneRatios = value; }
    }

    public ushort[] MeasuredExpectedRadiance {
        get { return this.measuredExpectedRadiance; }
        set { this.measuredExpectedRadiance = value; }
    }

	/// <summary>
	/// Allocates every array at its fixed length with all elements zero, so a fresh instance can go
	/// straight to ReadFrom, which fills the arrays by index and would fail on null ones.
	/// </summary>
	public LampTelemetry() {
		this.currentOutputLumens = new ushort[CurrentOutputLumensLength];
		this.rawCalculatedLumens = new ushort[RawCalculatedLumensLength];
		this.gdacIndex = new byte[GdacIndexLength];
		this.gdac = new byte[GdacLength];
		this.idac = new ushort[IdacLength];
		this.pwm = new ushort[PwmLength];
		this.primaryXy = new ushort[PrimaryXyLength];
		this.vf = new ushort[VfLength];
		this.photocurrent = new ushort[PhotocurrentLength];
		this.colortuneRatios = new ushort[ColortuneRatiosLength];
		this.measuredExpectedRadiance = new ushort[MeasuredExpectedRadianceLength];
	}

	/// <summary>
	/// Keeps the caller's array references instead of copying them, so later changes to those
	/// arrays are visible on both sides, including changes made by ReadFrom on this instance. Each
	/// array needs at least its Length constant in elements for Write and ToString to work.
	/// </summary>
	public LampTelemetry(ushort ptat, byte dimmerStatus, uint cumulativeOnTime, uint cumulativeWattHrs, ushort powerCycleCount, ushort netBrightness, ushort brightness, ushort masterBrightness, ushort desiredDimCount, ushort pllDimCount, ushort wantedX, ushort wantedY, ushort whiteSln, ushort currentLumens, ushort targetLumens, ushort lumensSafetyModeFactor, ushort powerLimit, uint totalEmitterPower, uint meanSquareAcInput, uint acCrestFactor, ushort[] currentOutputLumens, ushort[] rawCalculatedLumens, byte[] gdacIndex, byte[] gdac, ushort[] idac, ushort[] pwm, ushort[] primaryXy, ushort[] vf, ushort[] photocurrent, ushort[] colortuneRatios, ushort[] measuredExpectedRadiance) {
		this.ptat = ptat;
		this.dimmerStatus = dimmerStatus;
		this.cumulativeOnTime = cumulativeOnTime;
		this.cumulativeWattHrs = cumulativeWattHrs;
		this.powerCycleCount = powerCycleCount;
		this.netBrightness = netBrightness;
		this.brightness = brightness;
		this.masterBrightness = masterBrightness;
		this.desiredDimCount = desiredDimCount;
		this.pllDimCount = pllDimCount;
		this.wantedX = wantedX;
		this.wantedY = wantedY;
		this.whiteSln = whiteSln;
		this.currentLumens = currentLumens;
		this.targetLumens = targetLumens;
		this.lumensSafetyModeFactor = lumensSafetyModeFactor;
		this.powerLimit = powerLimit;
		this.totalEmitterPower = totalEmitterPower;
		this.meanSquareAcInput = meanSquareAcInput;
		this.acCrestFactor = acCrestFactor;
		this.currentOutputLumens = currentOutputLumens;
		this.rawCalculatedLumens = rawCalculatedLumens;
		this.gdacIndex = gdacIndex;
		this.gdac = gdac;
		this.idac = idac;
		this.pwm = pwm;
		this.primaryXy = primaryXy;
		this.vf = vf;
		this.photocurrent = photocurrent;
		this.colortuneRatios = colortuneRatios;
		this.measuredExpectedRadiance = measuredExpectedRadiance;
	}

	/// <summary>
	/// Sizes the buffer with GetSize and serializes from offset 0. The end offset from Write is not
	/// needed because the buffer is exactly the record's length, 167 bytes.
	/// </summary>
	public byte[] ToBytes() {
		byte[] bytes = new byte[GetSize()];
		Write(bytes, 0);
		return bytes;
	}

	/// <summary>
	/// Writes the record starting at offset and returns the offset just past its last byte, so
	/// several records or other fields can be chained in one buffer. The buffer must have GetSize()
	/// bytes free from offset onward. The order here is the wire layout and must match ReadFrom
	/// field for field.
	/// </summary>
	public int Write(byte[] bytes, int offset) {
		offset = PrimitiveCodec.WriteUInt16(bytes, offset, ptat);
		offset = PrimitiveCodec.WriteByte(bytes, offset, dimmerStatus);
		offset = PrimitiveCodec.WriteUInt32(bytes, offset, cumulativeOnTime);
		offset = PrimitiveCodec.WriteUInt32(bytes, offset, cumulativeWattHrs);
		offset = PrimitiveCodec.WriteUInt16(bytes, offset, powerCycleCount);
		offset = PrimitiveCodec.WriteUInt16(bytes, offset, netBrightness);
		offset = PrimitiveCodec.WriteUInt16(bytes, offset, brightness);
		offset = PrimitiveCodec.WriteUInt16(bytes, offset, masterBrightness);
		offset = PrimitiveCodec.WriteUInt16(bytes, offset, desiredDimCount);
		offset = PrimitiveCodec.WriteUInt16(bytes, offset, pllDimCount);
		offset = PrimitiveCodec.WriteUInt16(bytes, offset, wantedX);
		offset = PrimitiveCodec.WriteUInt16(bytes, offset, wantedY);
		offset = PrimitiveCodec.WriteUInt16(bytes, offset, whiteSln);
		offset = PrimitiveCodec.WriteUInt16(bytes, offset, currentLumens);
		offset = PrimitiveCodec.WriteUInt16(bytes, offset, targetLumens);
		offset = PrimitiveCodec.WriteUInt16(bytes, offset, lumensSafetyModeFactor);
		offset = PrimitiveCodec.WriteUInt16(bytes, offset, powerLimit);
		// The three 4-byte values close the scalar block; once they are written, offset has moved
		// 49 bytes from where it started.
		offset = PrimitiveCodec.WriteUInt32(bytes, offset, totalEmitterPower);
		offset = PrimitiveCodec.WriteUInt32(bytes, offset, meanSquareAcInput);
		offset = PrimitiveCodec.WriteUInt32(bytes, offset, acCrestFactor);
		// The arrays follow the scalars, each as a run of elements with no length prefix; a reader
		// knows the counts only from the Length constants.
		for (int i = 0; i < CurrentOutputLumensLength; i++) {
			offset = PrimitiveCodec.WriteUInt16(bytes, offset, currentOutputLumens[i]);
		}
		for (int i = 0; i < RawCalculatedLumensLength; i++) {
			offset = PrimitiveCodec.WriteUInt16(bytes, offset, rawCalculatedLumens[i]);
		}
		for (int i = 0; i < GdacIndexLength; i++) {
			offset = PrimitiveCodec.WriteByte(bytes, offset, gdacIndex[i]);
		}
		for (int i = 0; i < GdacLength; i++) {
			offset = PrimitiveCodec.WriteByte(bytes, offset, gdac[i]);
		}
		for (int i = 0; i < IdacLength; i++) {
			offset = PrimitiveCodec.WriteUInt16(bytes, offset, idac[i]);
		}
		for (int i = 0; i < PwmLength; i++) {
			offset = PrimitiveCodec.WriteUInt16(bytes, offset, pwm[i]);
		}
		for (int i = 0; i < PrimaryXyLength; i++) {
			offset = PrimitiveCodec.WriteUInt16(bytes, offset, primaryXy[i]);
		}
		for (int i = 0; i < VfLength; i++) {
			offset = PrimitiveCodec.WriteUInt16(bytes, offset, vf[i]);
		}
		for (int i = 0; i < PhotocurrentLength; i++) {
			offset = PrimitiveCodec.WriteUInt16(bytes, offset, photocurrent[i]);
		}
		for (int i = 0; i < ColortuneRatiosLength; i++) {
			offset = PrimitiveCodec.WriteUInt16(bytes, offset, colortuneRatios[i]);
		}
		for (int i = 0; i < MeasuredExpectedRadianceLength; i++) {
			offset = PrimitiveCodec.WriteUInt16(bytes, offset, measuredExpectedRadiance[i]);
		}
		return offset;
	}

	/// <summary>
	/// Decodes a record that begins at the first byte of the buffer.
	/// </summary>
	public static LampTelemetry Parse(byte[] bytes) {
		return ParseAt(bytes, 0);
	}

	/// <summary>
	/// The default constructor is needed here because it allocates the arrays that ReadFrom fills.
	/// The end offset from ReadFrom is discarded, so callers that must continue past the record
	/// should call ReadFrom directly.
	/// </summary>
	public static LampTelemetry ParseAt(byte[] bytes, int offset) {
		LampTelemetry instance = new LampTelemetry();
		instance.ReadFrom(bytes, offset);
		return instance;
	}

	/// <summary>
	/// Reads fields in the exact order Write produced them, storing each scalar through an out
	/// argument, and returns the offset past the record. Example: starting at offset 10, ptat
	/// occupies bytes 10 to 11, dimmerStatus byte 12 and cumulativeOnTime bytes 13 to 16, and the
	/// method returns 177 after all 167 bytes.
	/// </summary>
	public int ReadFrom(byte[] bytes, int offset) {
		offset = PrimitiveCodec.ReadUInt16(bytes, offset, out ptat);
		offset = PrimitiveCodec.ReadByte(bytes, offset, out dimmerStatus);
		offset = PrimitiveCodec.ReadUInt32(bytes, offset, out cumulativeOnTime);
		offset = PrimitiveCodec.ReadUInt32(bytes, offset, out cumulativeWattHrs);
		offset = PrimitiveCodec.ReadUInt16(bytes, offset, out powerCycleCount);
		offset = PrimitiveCodec.ReadUInt16(bytes, offset, out netBrightness);
		offset = PrimitiveCodec.ReadUInt16(bytes, offset, out brightness);
		offset = PrimitiveCodec.ReadUInt16(bytes, offset, out masterBrightness);
		offset = PrimitiveCodec.ReadUInt16(bytes, offset, out desiredDimCount);
		offset = PrimitiveCodec.ReadUInt16(bytes, offset, out pllDimCount);
		offset = PrimitiveCodec.ReadUInt16(bytes, offset, out wantedX);
		offset = PrimitiveCodec.ReadUInt16(bytes, offset, out wantedY);
		offset = PrimitiveCodec.ReadUInt16(bytes, offset, out whiteSln);
		offset = PrimitiveCodec.ReadUInt16(bytes, offset, out currentLumens);
		offset = PrimitiveCodec.ReadUInt16(bytes, offset, out targetLumens);
		offset = PrimitiveCodec.ReadUInt16(bytes, offset, out lumensSafetyModeFactor);
		offset = PrimitiveCodec.ReadUInt16(bytes, offset, out powerLimit);
		offset = PrimitiveCodec.ReadUInt32(bytes, offset, out totalEmitterPower);
		offset = PrimitiveCodec.ReadUInt32(bytes, offset, out meanSquareAcInput);
		offset = PrimitiveCodec.ReadUInt32(bytes, offset, out acCrestFactor);
		// Array elements are overwritten in place, so any caller holding a reference to these
		// arrays sees the new values.
		for (int i = 0; i < CurrentOutputLumensLength; i++) {
			offset = PrimitiveCodec.ReadUInt16(bytes, offset, out currentOutputLumens[i]);
		}
		for (int i = 0; i < RawCalculatedLumensLength; i++) {
			offset = PrimitiveCodec.ReadUInt16(bytes, offset, out rawCalculatedLumens[i]);
		}
		for (int i = 0; i < GdacIndexLength; i++) {
			offset = PrimitiveCodec.ReadByte(bytes, offset, out gdacIndex[i]);
		}
		for (int i = 0; i < GdacLength; i++) {
			offset = PrimitiveCodec.ReadByte(bytes, offset, out gdac[i]);
		}
		for (int i = 0; i < IdacLength; i++) {
			offset = PrimitiveCodec.ReadUInt16(bytes, offset, out idac[i]);
		}
		for (int i = 0; i < PwmLength; i++) {
			offset = PrimitiveCodec.ReadUInt16(bytes, offset, out pwm[i]);
		}
		for (int i = 0; i < PrimaryXyLength; i++) {
			offset = PrimitiveCodec.ReadUInt16(bytes, offset, out primaryXy[i]);
		}
		for (int i = 0; i < VfLength; i++) {
			offset = PrimitiveCodec.ReadUInt16(bytes, offset, out vf[i]);
		}
		for (int i = 0; i < PhotocurrentLength; i++) {
			offset = PrimitiveCodec.ReadUInt16(bytes, offset, out photocurrent[i]);
		}
		for (int i = 0; i < ColortuneRatiosLength; i++) {
			offset = PrimitiveCodec.ReadUInt16(bytes, offset, out colortuneRatios[i]);
		}
		for (int i = 0; i < MeasuredExpectedRadianceLength; i++) {
			offset = PrimitiveCodec.ReadUInt16(bytes, offset, out measuredExpectedRadiance[i]);
		}
		return offset;
	}
	/// <summary>
	/// Computes the record's byte count as literal sums. The scalars are 2 + 1 + 4 + 4, then
	/// thirteen 2-byte fields, then three 4-byte fields, for 49 bytes. The arrays total 118 bytes,
	/// so the result is always 167, whatever the actual array lengths.
	/// </summary>
	public int GetSize() {
		int size = 0;
	    size += 2;
	    size += 1;
	    size += 4;
	    size += 4;
	    size += 2;
	    size += 2;
	    size += 2;
	    size += 2;
	    size += 2;
	    size += 2;
	    size += 2;
	    size += 2;
	    size += 2;
	    size += 2;
	    size += 2;
	    size += 2;
	    size += 2;
	    size += 4;
	    size += 4;
	    size += 4;
	    // From here on, each literal is a Length constant times the element size, in the same
	    // order as the array loops in Write: for example, 4 × 2 = 8 for current output lumens and
	    // 10 × 2 = 20 for primary xy.
	    size += 8;
	    size += 8;
	    size += 5;
	    size += 5;
	    size += 10;
	    size += 10;
	    size += 20;
	    size += 12;
	    size += 10;
	    size += 10;
	    size += 20;
		return size;
	}

	/// <summary>
	/// Builds a one-line dump with snake_case labels and zero-padded lowercase hex: x2 for bytes,
	/// x4 for ushorts and x8 for uints, so the digit count shows each field's width. The string
	/// ends with a newline.
	/// </summary>
	public override string ToString() {
        string s = "{";
            s += "ptat: ";
            s += "0x" + this.Ptat.ToString("x4");
                s += ", ";
            s += "dimmer_status: ";
            s += "0x" + this.DimmerStatus.ToString("x2");
                s += ", ";
            s += "cumulative_on_time: ";
            s += "0x" + this.CumulativeOnTime.ToString("x8");
                s += ", ";
            s += "cumulative_watt_hrs: ";
            s += "0x" + this.CumulativeWattHrs.ToString("x8");
                s += ", ";
            s += "power_cycle_count: ";
            s += "0x" + this.PowerCycleCount.ToString("x4");
                s += ", ";
            s += "net_brightness: ";
            s += "0x" + this.NetBrightness.ToString("x4");
                s += ", ";
            s += "brightness: ";
            s += "0x" + this.Brightness.ToString("x4");
                s += ", ";
            s += "master_brightness: ";
            s += "0x" + this.MasterBrightness.ToString("x4");
                s += ", ";
            s += "desired_dim_count: ";
            s += "0x" + this.DesiredDimCount.ToString("x4");
                s += ", ";
            s += "pll_dim_count: ";
            s += "0x" + this.PllDimCount.ToString("x4");
                s += ", ";
            s += "wanted_x: ";
            s += "0x" + this.WantedX.ToString("x4");
                s += ", ";
            s += "wanted_y: ";
            s += "0x" + this.WantedY.ToString("x4");
                s += ", ";
            s += "white_sln: ";
            s += "0x" + this.WhiteSln.ToString("x4");
                s += ", ";
            s += "current_lumens: ";
            s += "0x" + this.CurrentLumens.ToString("x4");
                s += ", ";
            s += "target_lumens: ";
            s += "0x" + this.TargetLumens.ToString("x4");
                s += ", ";
            s += "lumens_safety_mode_factor: ";
            s += "0x" + this.LumensSafetyModeFactor.ToString("x4");
                s += ", ";
            s += "power_limit: ";
            s += "0x" + this.PowerLimit.ToString("x4");
                s += ", ";
            s += "total_emitter_power: ";
            s += "0x" + this.TotalEmitterPower.ToString("x8");
                s += ", ";
            s += "mean_square_ac_input: ";
            s += "0x" + this.MeanSquareAcInput.ToString("x8");
                s += ", ";
            s += "ac_crest_factor: ";
            s += "0x" + this.AcCrestFactor.ToString("x8");
                s += ", ";
            s += "current_output_lumens: ";
            // The separator starts as an opening bracket and becomes a comma and space after the
            // first element. A four-element array holding 1, 2, 0 and 16 therefore prints as
            // [0x0001, 0x0002, 0x0000, 0x0010], with no trailing comma.
            var sep0 = "[";
            for (int i = 0; i < CurrentOutputLumensLength; i++) {
                s += sep0;
                s += "0x" + this.CurrentOutputLumens[i].ToString("x4");
                sep0 = ", ";
            }
            s += "]";
                s += ", ";
            s += "raw_calculated_lumens: ";
            var sep1 = "[";
            for (int i = 0; i < RawCalculatedLumensLength; i++) {
                s += sep1;
                s += "0x" + this.RawCalculatedLumens[i].ToString("x4");
                sep1 = ", ";
            }
            s += "]";
                s += ", ";
            s += "gdac_index: ";
            var sep2 = "[";
            for (int i = 0; i < GdacIndexLength; i++) {
                s += sep2;
                s += "0x" + this.GdacIndex[i].ToString("x2");
                sep2 = ", ";
            }
            s += "]";
                s += ", ";
            s += "gdac: ";
            var sep3 = "[";
            for (int i = 0; i < GdacLength; i++) {
                s += sep3;
                s += "0x" + this.Gdac[i].ToString("x2");
                sep3 = ", ";
            }
            s += "]";
                s += ", ";
            s += "idac: ";
            var sep4 = "[";
            for (int i = 0; i < IdacLength; i++) {
                s += sep4;
                s += "0x" + this.Idac[i].ToString("x4");
                sep4 = ", ";
            }
            s += "]";
                s += ", ";
            s += "pwm: ";
            var sep5 = "[";
            for (int i = 0; i < PwmLength; i++) {
                s += sep5;
                s += "0x" + this.Pwm[i].ToString("x4");
                sep5 = ", ";
            }
            s += "]";
                s += ", ";
            s += "primary_xy: ";
            var sep6 = "[";
            for (int i = 0; i < PrimaryXyLength; i++) {
                s += sep6;
                s += "0x" + this.PrimaryXy[i].ToString("x4");
                sep6 = ", ";
            }
            s += "]";
                s += ", ";
            s += "vf: ";
            var sep7 = "[";
            for (int i = 0; i < VfLength; i++) {
                s += sep7;
                s += "0x" + this.Vf[i].ToString("x4");
                sep7 = ", ";
            }
            s += "]";
                s += ", ";
            s += "photocurrent: ";
            var sep8 = "[";
            for (int i = 0; i < PhotocurrentLength; i++) {
                s += sep8;
                s += "0x" + this.Photocurrent[i].ToString("x4");
                sep8 = ", ";
            }
            s += "]";
                s += ", ";
            s += "colortune_ratios: ";
            var sep9 = "[";
            for (int i = 0; i < ColortuneRatiosLength; i++) {
                s += sep9;
                s += "0x" + this.ColortuneRatios[i].ToString("x4");
                sep9 = ", ";
            }
            s += "]";
                s += ", ";
            s += "measured_expected_radiance: ";
            var sep10 = "[";
            for (int i = 0; i < MeasuredExpectedRadianceLength; i++) {
                s += sep10;
                s += "0x" + this.MeasuredExpectedRadiance[i].ToString("x4");
                sep10 = ", ";
            }
            s += "]";
                // The closing brace and newline follow the last array directly, with no separating
                // comma.
                s += "}\n";
            return s;
    }
}
