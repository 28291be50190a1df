using Newtonsoft.Json;

/// <summary>
/// Firmware propagator info.
/// </summary>
[JsonObject(MemberSerialization.OptIn)]
public class PropagatorInfo : Entity, IEntity, ICanUpdate {
	/// <summary>
	/// The name of this data model ("FirmwarePropagatorInfo").
	/// </summary>
	public const string InfoTypeName = "FirmwarePropagatorInfo";

	/// <summary>
	/// Location is non-virtual and has no JsonProperty-only default, while the other mapped members
	/// are virtual for NHibernate proxies.
	/// </summary>
	private Project location;

	/// <summary>
	/// The location.
	/// </summary>
	/// <value>The project this propagator info belongs to.</value>
	[JsonProperty("location")]
	public Project Location {
		get { return location; }
		set { location = value; }
	}

	private bool isRunning;

	/// <summary>
	/// Indicates whether the propagator is running.
	/// </summary>
	/// <value><c>true</c> if the firmware propagator is running; otherwise, <c>false</c>.</value>
	[JsonProperty("is_running")]
	public virtual bool IsRunning {
		get { return isRunning; }
		set { isRunning = value; }
	}

	/// <summary>
	/// The full hardware address is held in 64 bits; the logical address below is only 16 bits,
	/// range 0 to 65535.
	/// </summary>
	private ulong propagatorMAC;

	/// <summary>
	/// Gets or sets the propagator MAC.
	/// </summary>
	/// <value>The propagator MAC.</value>
	[JsonProperty("propagator_mac")]
	public virtual ulong PropagatorMac {
		get { return propagatorMAC; }
		set { propagatorMAC = value; }
	}

	private ushort propagatorLogical;

	/// <summary>
	/// Gets or sets the propagator logical.
	/// </summary>
	/// <value>The propagator logical.</value>
	[JsonProperty("propagator_logical")]
	public virtual ushort PropagatorLogical {
		get { return propagatorLogical; }
		set { propagatorLogical = value; }
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="PropagatorInfo"/> class.
	/// </summary>
	[JsonConstructor]
	public PropagatorInfo() { }

	/// <summary>
	/// The display text for this data entity.
	/// </summary>
	/// <value>The display text.</value>
	public string DisplayText {
		// The display text is fixed and matches InfoTypeName, so it never reflects the device
		// address or the running state.
		get { return "FirmwarePropagatorInfo"; }
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="PropagatorInfo"/> class.
	/// </summary>
	/// <param name="project">The project to add this propagator info to.</param>
	public PropagatorInfo(Project project) {
		// Registering with the project happens in the constructor, so every instance built this
		// way is already a child of the project passed in; a null project throws before the object
		// is usable.
		project.AddChild<PropagatorInfo>(this);
	}
}
