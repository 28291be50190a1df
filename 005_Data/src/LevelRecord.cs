/*
 * Represents one level of a project, serialized by opt-in JSON, and finds the devices, groups and
 * rooms that belong to it by filtering the owning Project's collections against this record's Id.
 * Reset gives the level a new Id and repoints those members at it, so they stay associated with
 * the level after the change.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

[JsonObject(MemberSerialization.OptIn)]
public class LevelRecord : Entity, IEntity, ICanUpdate
{
    public const string LevelLogName = "Level";

    private int myLevelNumber;
    private string myNickname;
    private double myXLocation, myYLocation;
    private double myZRotation;
    private Project myLocation;
    private byte[] myPositionIcon;

    [JsonProperty("level_number", NullValueHandling = NullValueHandling.Ignore)]
    public virtual int LevelNumber { get { return myLevelNumber; } set { myLevelNumber = value; } }

    [JsonProperty("nickname", NullValueHandling = NullValueHandling.Ignore)]
    public virtual string Name { get { return myNickname; } set { myNickname = value; } }

    [JsonProperty("position_x", NullValueHandling = NullValueHandling.Ignore)]
    public virtual double PositionX { get { return myXLocation; } set { myXLocation = value; } }

    [JsonProperty("position_y", NullValueHandling = NullValueHandling.Ignore)]
    public virtual double PositionY { get { return myYLocation; } set { myYLocation = value; } }

    [JsonProperty("rotation_angle", NullValueHandling = NullValueHandling.Ignore)]
    public virtual double RotationAngle { get { return myZRotation; } set { myZRotation = value; } }

    [JsonProperty("location")]
    public virtual Project Location { get { return myLocation; } set { myLocation = value; } }
    
    [JsonIgnore]
    public virtual byte[] RawBytes { get { return myPositionIcon; } set { myPositionIcon = value; } }

    /// <summary>
    /// Each query is lazy and is evaluated against the current Id when it is enumerated; with no
    /// Location it returns an empty set instead.
    /// </summary>
    [JsonIgnore]
    public IEnumerable<Device> LampsInLevel
    {
        get
        {
            if (Location == null) return new HashSet<Device>();
            return Location.AllDevices.Where(dev => dev.ProjectId == Id);
        }
    }

    [JsonIgnore]
    public IEnumerable<LightingGroup> ItemsInLevel
    {
        get
        {
            if (Location == null) return new HashSet<LightingGroup>();
            return Location.Groups.Where(grp => grp.LevelId == Id);
        }
    }

    [JsonIgnore]
    public IEnumerable<Room> FixturesInLevel
    {
        get
        {
            if (Location == null) return new HashSet<Room>();
            return Location.Rooms.Where(room => room.LevelId == Id);
        }
    }
    
    public string DisplayName { get { return StringTable.Get(15633); } }

    /// <summary>
    /// Parameterless constructor for JSON deserialization; unlike the public constructor it does
    /// not call AddChild on any Project.
    /// </summary>
    [JsonConstructor]
    internal LevelRecord() { }

    /// <summary>
    /// Creates a new, empty LevelRecord and adds it to the given Project
    /// </summary>
    /// <param name="project">The project to add this LevelRecord to</param>
    public LevelRecord(Project project)
    {
        project.AddChild<LevelRecord>(this);
    }
    
    public override void Reset()
    {
        var pk = GuidFactory.Create();
        // ToList takes a snapshot of each query before any member changes. All three loops run
        // while Id still holds the old value, because the queries match on Id; assigning Id first
        // would leave every loop empty and leave the members pointing at the old Id.
        foreach (var device in LampsInLevel.ToList()) device.ProjectId = pk;
        foreach (var group in ItemsInLevel.ToList()) group.LevelId = pk;
        foreach (var room in FixturesInLevel.ToList()) room.LevelId = pk;
        Id = pk;
        // force update of timestamps
        createdAt = SystemClock.Now;
        updatedAt = SystemClock.Now;
    }
}
