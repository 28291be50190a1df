using System;
using Newtonsoft.Json;

/// <summary>
/// Device group info.
/// </summary>
public class PortBinding : Entity, IEntity {
	private double intensity;

	/// <summary>
	/// Gets or sets the intensity.
	/// </summary>
	/// <value>The intensity.</value>
	[JsonProperty("intensity")]
	public virtual double Intensity {
		get { return intensity; }
		set { intensity = value; }
	}

	private Guid groupId;

	/// <summary>
	/// Gets or sets the group identifier.
	/// </summary>
	/// <value>The group identifier.</value>
	[JsonProperty("group_id")]
	public Guid GroupId {
		get { return groupId; }
		set { groupId = value; }
	}

	private LightingGroup group;

	/// <summary>
	/// Group
	/// </summary>
	/// <value>The group.</value>
	[JsonIgnore]
	public LightingGroup PortGroup {
		get { return group; }
		set {
			group = value;
			// Setting the group always rewrites GroupId, and clearing it stores Guid.Empty, so the
			// serialized group_id tracks the object; setting GroupId directly leaves the group
			// unchanged.
			GroupId = (group != null ? group.Id : Guid.Empty);
		}
	}

	/// <summary>
	/// This is serialized separately as portgroup_id and is not updated when PortGroup changes.
	/// </summary>
	private Guid _portGroupId;

	/// <summary>
	/// Gets or sets the port group identifier.
	/// </summary>
	/// <value>The port group identifier.</value>
	[JsonProperty("portgroup_id")]
	public Guid PortGroupId {
		get { return _portGroupId; }
		set { _portGroupId = value; }
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="PortBinding"/> class.
	/// </summary>
	public PortBinding() {
            
		// Intensity starts at zero until a level is assigned.
		Intensity = 0;
	}
}
