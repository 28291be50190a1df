/*
 * Holds a device's descriptive record as a JSON-mapped object: each private field backs one public
 * property, and Newtonsoft.Json reads and writes those properties under snake_case names. Most
 * properties are plain pass-throughs marked virtual so subclasses can override them.
 * ResolvedVersion is computed on each read from the two version strings and is never stored. No
 * call order is required, but setting CurrentVersion or Version changes what ResolvedVersion
 * returns.
 */
namespace Oblania.Data;

#region Class DeviceInfo
/// <summary>
/// With opt-in serialization, only members carrying JsonProperty are read or written, so a new
/// property stays out of the JSON until it is given that attribute.
/// </summary>
[Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
public class DeviceInfo : DeviceTemplate
{
    /// <summary>
    /// Values are written explicitly so the numbers stay fixed if entries are reordered.
    /// Newtonsoft.Json writes an enum as its number unless a string converter is configured, so the
    /// Description text is not what appears in the JSON.
    /// </summary>
    public enum CompatibilityKind
    {
        [System.ComponentModel.Description("Oblania Only")]                       OblaniaOnly = 0x00,
        [System.ComponentModel.Description("Oblania with HomeWorks QS")]          OblaniaWithHomeWorksQs = 0x01,
        [System.ComponentModel.Description("Oblania with Quantum")]               OblaniaWithQuantum = 0x02,
    }
    
    /// <summary>
    /// Backing fields hold values exactly as set; no property here validates or normalises its
    /// input.
    /// </summary>
    private string                                              title;
    private bool                                                isActive;
    private bool                                                isSecureInstallation;
    private EmergencyState                                      syncStatus;
    private bool                                                remoteAccessEnabled;
    private bool                                                isTemplate;
    private bool                                                isPublicTemplate;
    private PowerState                                          permissionLevel;
    private string                                              version;
    private string                                              currentVersion;
    private DeviceInfo.CompatibilityKind                        compatibilityType;

    [Newtonsoft.Json.JsonProperty("title")]                                                                                                                                                                                         
    public virtual string Title        
    {
        get { return title; }
        set { title = value; }
    }

    [Newtonsoft.Json.JsonProperty("is_active")]
    public virtual bool IsActive         
    {
        get { return isActive; }
        set { isActive = value; }
    }

    [Newtonsoft.Json.JsonProperty("is_secure_installation")]
    public virtual bool IsSecureInstallation          
    {
        get { return isSecureInstallation; }
        set { isSecureInstallation = value; }
    }

    [Newtonsoft.Json.JsonProperty("sync_status")]                                                                                                                                                                                          
    public virtual EmergencyState SyncStatus            
    {
        get { return syncStatus; }
        set { syncStatus = value; }
    }

    [Newtonsoft.Json.JsonProperty("remote_access_enabled", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
    public virtual bool RemoteAccessEnabled             
    {
        get { return remoteAccessEnabled; }
        set { remoteAccessEnabled = value; }
    }

    [Newtonsoft.Json.JsonProperty("is_template", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
    public virtual bool IsTemplate                       
    {
        get { return isTemplate; }
        set { isTemplate = value; }
    }

    [Newtonsoft.Json.JsonProperty("is_public_template", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
    public virtual bool IsPublicTemplate                
    {
        get { return isPublicTemplate; }
        set { isPublicTemplate = value; }
    }

    [Newtonsoft.Json.JsonProperty("permission_level", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
    public virtual PowerState PermissionLevel
    {
        get { return permissionLevel; }
        set { permissionLevel = value; }
    }

    [Newtonsoft.Json.JsonProperty("version")]
    public virtual string Version            
    {
        get { return version; }
        set { version = value; }
    }

    /// <summary>
    /// Unlike the other properties this one is not virtual, so a subclass cannot override it.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("current_version")]
    public string CurrentVersion
    {
        get { return currentVersion; }
        set { currentVersion = value; }
    }

    /// <summary>
    /// Excluded from JSON because it is derived rather than stored; a fresh parse runs on every
    /// read, so code that uses it repeatedly can keep the result.
    /// </summary>
    [Newtonsoft.Json.JsonIgnore]
    public DeviceHeader ResolvedVersion       
    {
        get
        {
            // CurrentVersion wins whenever it has text. For example, CurrentVersion null with
            // Version set parses Version, and both set parses only CurrentVersion. If both are
            // empty, Version is passed to VersionParser.Parse as it is.
            if (!string.IsNullOrEmpty(CurrentVersion))
            {
                return VersionParser.Parse(CurrentVersion);
            }
            else
            {
                return VersionParser.Parse(Version);
            }
        }
    }

    [Newtonsoft.Json.JsonProperty("compatibility_type")]
    public virtual DeviceInfo.CompatibilityKind CompatibilityType 
    {
        get { return compatibilityType; }
        set { compatibilityType = value; }
    }
}
#endregion Class DeviceInfo
