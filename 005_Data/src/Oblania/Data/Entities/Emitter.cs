using System;
using System.Collections.Generic;
using System.Linq;
using FluentNHibernate.Mapping;
using FluentNHibernate.MappingModel;
using Oblania.Types;
using Newtonsoft.Json;

namespace Oblania.Data.Entities
{
    /// <summary>
    /// Emitter object. Represents one precision LED emitter of Lamp.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Emitter : UpdatableItem, ISyncable, IDefaultSettings, IContentProperty, ILocatable, Interfaces.IGroupMember
    {
        public const string Identifier = "Emitter";

        /// <summary>
        /// This Emitter's color subchannel.
        /// Indexed from 1 to Lamp.NumberOfEmitters.
        /// </summary>
        [JsonProperty("sub_channel", NullValueHandling = NullValueHandling.Ignore)]
        public virtual int SubChannel { get; set; }

        /// <summary>
        /// Distance of this Emitter from the center of its Lamp, in meters. 
        /// </summary>
        [JsonProperty("position_x", NullValueHandling = NullValueHandling.Ignore)]
        public virtual double Position_X { get; set; }

        /// <summary>
        /// Distance of this Emitter from the center of its Lamp, in meters. 
        /// </summary>
        [JsonProperty("position_y", NullValueHandling = NullValueHandling.Ignore)]
        public virtual double Position_Y { get; set; }

        /// <summary>
        /// The x coordinate of this Emitter's default light content on the CIE 1931 chromaticity diagram. 
        /// Not nullable.
        /// </summary>
        [JsonProperty("chromaticity_x", NullValueHandling = NullValueHandling.Ignore)]
        public virtual double DefaultChromaticityX { get; set; }

        /// <summary>
        /// The y coordinate of this Emitter's default light content on the CIE 1931 chromaticity diagram. 
        /// Not nullable.
        /// </summary>
        [JsonProperty("chromaticity_y", NullValueHandling = NullValueHandling.Ignore)]
        public virtual double DefaultChromaticityY { get; set; }

        /// <summary>
        /// The maximum intensity of this Emitter. 
        /// Not nullable.
        /// </summary>
        [JsonProperty("intensity", NullValueHandling = NullValueHandling.Ignore)]
        public virtual double DefaultIntensity { get; set; }

        /// <summary>
        /// The amount of white spectrum content in this Emitter's default light content. 
        /// Only meaningful if member of RGBW device.
        /// </summary>
        [JsonProperty("white_spectrum", NullValueHandling = NullValueHandling.Ignore)]
        public virtual double DefaultWhiteSpectrum { get; set; }

        /// <summary>
        /// The parent Location of this Emitter. 
        /// Not nullable.
        /// </summary>
        [JsonProperty("location")]
        public Location Location { get; set; }

        /// <summary>
        /// A shortcut to this Emitter's parent's LightContent. 
        /// Not nullable.
        /// </summary>
        [JsonProperty("content_attributes", NullValueHandling = NullValueHandling.Ignore)]
        public virtual LightContent DefaultLightContent { get; set; }

        /// <summary>
        /// The unique ID of this Emitter's pre-configured, passive default LightContent setting,
        /// which will be recalled when the User or the physio clock touches an Emitter, or
        /// when a satellite's target is set to a ContentTarget that has this ContentId set as its
        /// SoftTriggerStateId. 
        /// </summary>
        [JsonProperty("content_id", NullValueHandling = NullValueHandling.Ignore)]
        public virtual Guid ContentId
        {
            get
            {
                // Guid.Empty stands for "no default content"; this value is derived and has no
                // setter, so it is written to JSON but never read back.
                return DefaultLightContent == null ? Guid.Empty : DefaultLightContent.Id;
            }
        }

        /// <summary>
        /// This Emitter's parent. 
        /// Not nullable.
        /// </summary>
        [JsonIgnore]
        public virtual Lamp Lamp
        {
            get
            {
                // Returns null when there is no Location or LampId is not in LampsById;
                // TryGetValue leaves retVal null on a miss.
                Lamp retVal = null;
                if (Location != null)
                    Location.LampsById.TryGetValue(LampId, out retVal);
                return retVal;
            }
            set
            {
                // Assigning null stores Guid.Empty; the Lamp itself is not stored, only its Id, so
                // the getter depends on the Lamp being registered in the Location.
                LampId = value != null ? value.Id : Guid.Empty;
            }
        }

        /// <summary>
        /// The unique ID of this Emitter's parent. 
        /// Not nullable.
        /// </summary>
        [JsonProperty("lamp_id", NullValueHandling = NullValueHandling.Ignore)]
        public Guid LampId { get; set; }

        /// <summary>
        /// A shortcut to the DimmingCurve referenced by this Emitter 
        /// and owned by the Emitter's parent Location.
        /// </summary>
        [JsonIgnore]
        public virtual DimmingCurve DimmingCurve
        {
            get
            {
                // Returns the first curve with a matching Id, or null when there is no Location or
                // no match, including when DimmingCurveId is Guid.Empty and no curve has that Id.
                return Location == null 
                    ? null 
                    : Location.DimmingCurves
                        .Where(qv => qv.Id == DimmingCurveId)
                        .FirstOrDefault();
            }
            set
            {
                DimmingCurveId = value != null ? value.Id : Guid.Empty;
            }
        }

        /// <summary>
        /// The unique ID of the DimmingCurve referenced by this Emitter.
        /// </summary>
        [JsonProperty("dimming_curve_id", NullValueHandling = NullValueHandling.Ignore)]
        public virtual Guid DimmingCurveId { get; set; }

        /// <summary>
        /// All Groups in which this Emitter or its ancestors occur. 
        /// </summary>
        [JsonIgnore]
        public IEnumerable<Group> Groups
        {
            get
            {
                // Direct groups are copied into a set first, so duplicates from the Groupings
                // query collapse and the loop below does not enumerate the set it is adding to.
                HashSet<Group> allGroups = new HashSet<Group>(DirectParentGroups);
                HashSet<Group> retVal = new HashSet<Group>(allGroups);
                foreach(Group group in allGroups)
                {
                    // Ancestors are merged into the result, so an Emitter in a child Group also
                    // counts as a member of every Group above it; the set keeps a shared ancestor
                    // once.
                    retVal.UnionWith(group.Ancestors);
                }
                return retVal;
            }
        }

        private IEnumerable<Group> cachedGroups;
        private bool cacheDirectParentGroupsHasBeenCalled = false;
        public void CacheDirectParentGroups(IEnumerable<Group> groups)
        {
            cachedGroups = groups;
            cacheDirectParentGroupsHasBeenCalled = true;
        }
        public void ClearDirectParentGroupsCache()
        {
            // Only the flag is reset; the old sequence stays referenced until the next
            // CacheDirectParentGroups call replaces it.
            cacheDirectParentGroupsHasBeenCalled = false;
        }

        /// <summary>
        /// The Groups in which this member and its ancestral Lamp are placed directly.
        /// </summary>
        [JsonIgnore]
        public IEnumerable<Group> DirectParentGroups
        {
            get
            {
                // While the cache flag is set, the cached sequence is returned as given, even if
                // it is null or the Location's Groupings have since changed;
                // ClearDirectParentGroupsCache must be called to see live data again.
                if (cacheDirectParentGroupsHasBeenCalled)
                    return cachedGroups;

                // The result is a lazy query over Location.Groupings, so it is re-evaluated on
                // each enumeration. Groupings whose Group does not resolve are skipped rather than
                // yielding null.
                return Location != null 
                    ? Location.Groupings.Where(qw => qw.MemberType == Emitter.Identifier && qw.MemberId == this.Id).Select(qx => qx.Group).Where(qy => qy != null) 
                    : new HashSet<Group>();
            }
        }

        /// <summary>
        /// A special shortcut to the parent ZigBeeDevice of the parent Lamp. 
        /// Null if not yet paired, or null if in a VirtualDevice.
        /// </summary>
        [JsonIgnore]
        public Device ParentZigBeeDevice
        {
            get
            {
                // Throws NullReferenceException when the Lamp cannot be resolved, e.g. with no
                // Location or an unknown LampId.
                return Lamp.ParentZigBeeDevice;
            }
        }

        [JsonIgnore]
        public double CurrentIntensity { get; set; }
        [JsonIgnore]
        public double CurrentWhiteSpectrum { get; set; }
        [JsonIgnore]
        public double CurrentChromaticityX { get; set; }
        [JsonIgnore]
        public double CurrentChromaticityY { get; set; }
        [JsonIgnore]
        public LightContent CurrentLightContent { get; set; }

        /// <summary>
        /// Returns true if any Group this Emitter is placed in has PhotosensorIntensityControl has true.
        /// </summary>
        [JsonIgnore]
        public bool HasPhotosensorIntensityControl
        {
            get
            {
                // Checks direct Groups and their ancestors, so a flag set on any ancestor Group
                // applies to this Emitter.
                foreach (var currentGroup in Groups) if (currentGroup.HasPhotosensorIntensityControl) return true;
                return false;
            }
        }

        [JsonConstructor]
        public Emitter() // For deserialization
        {
        }

        public Emitter(Location location)
        {
            // The Location must not be null; registering with it is what lets the Id-based lookups
            // on this Emitter resolve.
            location.AddAssociation(this);
        }

        /// <summary>
        /// Gets the config file identifier string of this item.
        /// </summary>
        public string GetIdentifier
        {
            get
            {
                return Identifier;
            }
        }

        /// <summary>
        /// Copies the Emitter's default content back onto its current content.
        /// </summary>
        public void CopyDefaultContentToCurrentContent()
        {
            // The LightContent reference is shared, not copied, so later changes to that object
            // show through both current and default content.
            CurrentLightContent = DefaultLightContent;
            CurrentChromaticityX = DefaultChromaticityX;
            CurrentChromaticityY = DefaultChromaticityY;
            CurrentIntensity = DefaultIntensity;
            CurrentWhiteSpectrum = DefaultWhiteSpectrum;
        }

        /// <summary>
        /// Copies the Emitter's current content onto this Emitter's default content.
        /// </summary>
        public void CopyCurrentContentToDefaultContent()
        {
            // This assigns references and values in the reverse direction of
            // CopyDefaultContentToCurrentContent; the current LightContent object becomes the
            // default one.
            DefaultLightContent = CurrentLightContent;
            DefaultChromaticityX = CurrentChromaticityX;
            DefaultChromaticityY = CurrentChromaticityY;
            DefaultIntensity = CurrentIntensity;
            DefaultWhiteSpectrum = CurrentWhiteSpectrum;
            // The curve is resolved only when the content is a dimming-curve type and no curve is
            // linked yet, so an existing DimmingCurveId is never overwritten here. Location is
            // dereferenced without a null check on this path.
            if(CurrentLightContent != null && CurrentLightContent.ContentType == LightContent.ContentTypes.DimmingCurve && DimmingCurve == null) DimmingCurve = Location.GetDimmingCurve(CurrentLightContent);
        }

        /// <summary>
        /// Returns a multi-line String explicitly stating all of this Emitter's properties, for testing purposes.
        /// Includes Lamp's state as well.
        /// </summary>
        public string ToDebugString()
        {
            // A missing Lamp is detected by catching the NullReferenceException from
            // Lamp.ToDebugString rather than by a null check.
            try {
                return "\nEmitter:         " 
                       + (SubChannel) 
                       + " of:\n" 
                       + Lamp.ToDebugString() ;
            } catch(NullReferenceException) {
                return "\nEmitter:         " 
                       + (SubChannel) 
                       + ". Not attached to parent device.";
            }
        }
        public override void Recreate()
        {
            Guid newId = GuidComb.Gen();
            // Groupings refer to members by MemberType and MemberId, so every Grouping of this
            // Emitter must be moved to the new Id before Id changes; otherwise the Emitter
            // silently drops out of its Groups.
            foreach (Grouping grouping in Location.Groupings.Where(qz => qz.MemberType == Identifier && qz.MemberId == Id))
            {
                grouping.MemberId = newId;
            }
            // The Id is replaced only after the Groupings are rewritten, because the filter above
            // matches on the old Id.
            Id = newId;
            createdAt = ServerTime.Now;
            updatedAt = ServerTime.Now;
        }
    }

    /// <summary>
    /// DmxTrigger object. There is one per Lamp in the Location at most; it represents an imposed associative
    /// relationship between the Trigger and the Emitters that constitute that Lamp.
    /// </summary>
    public class DmxTrigger : Trigger
    {
        public const string Identifier = "DMXTrigger";
        /// <summary>
        /// The DMX protocol version number.
        /// </summary>
        [JsonProperty("profile")]
        public virtual int Profile { get; set; }

        /// <summary>
        /// The absolute first channel in the DMX-512 protocol that controls Emitter 1 of this Lamp.
        /// </summary>
        [JsonProperty("start_channel")]
        public virtual int StartChannel { get; set; }

        /// <summary>
        /// If false, the Lamp will impose a fixed dimming level at the baseline dimming level as part of its DMX behavior. 
        /// </summary>
        [JsonProperty("brightness_override_enable")]
        public virtual bool BrightnessOverrideEnable { get; set; }

        /// <summary>
        /// If false, the DmxHandler will not apply any change notification to the DMX output unless
        /// the Satellite's attached Trigger after a change is true. 
        /// </summary>
        [JsonProperty("always_apply_enable")]
        public virtual bool AlwaysApplyEnable { get; set; }

        /// <summary>
        /// If not null, then this Lamp will always update its emitters to and remain pinned to the state selected by the Target.
        /// </summary>
        [JsonIgnore]
        public ContentTarget Target
        {
            get
            {
                // Resolved by Id on each access; null when there is no Location or no
                // ContentTarget has TargetId.
                return Location == null
                    ? null
                        : Location.ContentTargets.Where(ra => ra.Id == TargetId)
                            .FirstOrDefault();
            }
            set
            {
                TargetId = value != null ? value.Id : Guid.Empty;
            }
        }

        /// <summary>
        /// The Id of the ContentTarget referenced as a convenience.
        /// </summary>
        [JsonProperty("content_target_id")]
        public virtual Guid TargetId { get; set; }

        /// <summary>
        /// The Satellite this object is implementing.
        /// </summary>
        [JsonIgnore]
        public Satellite Satellite
        {
            get
            {
                Satellite retVal = null;
                if (Location != null)
                    Location.SatellitesById.TryGetValue(SatelliteId, out retVal);
                return retVal;
            }
            set
            {
                SatelliteId = value != null ? value.Id : Guid.Empty;
            }
        }

        /// <summary>
        /// The Id of the Satellite whose configuration manager this object represents.
        /// </summary>
        [JsonProperty("satellite_id")]
        public virtual Guid SatelliteId { get; set; }

        [JsonConstructor]
        internal DmxTrigger() // For deserialization
        {
            // Deserialized instances need the trigger type set here because TriggerType is not
            // read from this class's JSON members.
            TriggerType = TriggerTypes.DMX;
        }

        public DmxTrigger(Location location)
        {
            TriggerType = TriggerTypes.DMX;
            // Both flags are set to false explicitly only for new triggers; deserialized ones take
            // their values from JSON.
            BrightnessOverrideEnable = false; // default behavior - the brightness is managed by the master
            AlwaysApplyEnable = false; // default behavior - the output of the Lamp isn't influenced by events except when the corresponding Satellite says so
            location.AddAssociation(this);
        }
        
        /// <summary>
        /// Gets the config file identifier string of this item.
        /// </summary>
        public override string GetIdentifier
        {
            get
            {
                return Identifier;
            }
        }

        public void RemoveTarget()
        {
            // Clearing the Id is enough to detach the Target, since Target is only ever looked up
            // from TargetId.
            TargetId = Guid.Empty;
        }

        public void Delete()
        {
            // Association is removed before Location is cleared, because RemoveAssociation is
            // reached through Location.
            if (Location != null)
                Location.RemoveAssociation(this);
            // The Satellite link is cleared so a detached trigger no longer resolves to one.
            SatelliteId = Guid.Empty;
            Location = null;
        }
    }

    /// <summary>
    /// TimeTrigger object. Fires its Scene at a manually specified or astronomical time of day.
    /// </summary>
    public class TimeTrigger : Trigger, ISceneLockedTrigger, ISyncable
    {
        public const string Identifier = "TimeTrigger";

        /// <summary>
        /// If Time, the cycle period of this trigger, in milliseconds.
        /// </summary>
        [JsonProperty("loop_time")]
        public virtual int LoopTime { get; set; }

        /// <summary>
        /// If Time, the time within the cycle for this trigger at which EventTime.Start is signalled, in milliseconds.
        /// </summary>
        [JsonProperty("loop_start")]
        public virtual int LoopStart { get; set; }

        /// <summary>
        /// The time within the cycle for this trigger at which EventTime.Az180Degrees is signalled, in milliseconds.
        /// </summary>
        [JsonProperty("loop_offset")]
        public virtual int LoopOffset { get; set; }

        /// <summary>
        /// If Time, the time within the cycle for this trigger at which EventTime.Stop is signalled, in milliseconds.
        /// </summary>
        [JsonProperty("loop_end")]
        public virtual int LoopEnd { get; set; }

        /// <summary>
        /// The manually specified time of day at which this trigger becomes active, in the format hh:mm:ss.
        /// </summary>
        [JsonProperty("manual_time")]
        public virtual string ManualTime { get; set; }

        /// <summary>
        /// The AstronomicalSettingType to use as a setting.
        /// </summary>
        [JsonProperty("astronomical_setting")]
        public virtual AstronomicalSettingType AstronomicalSetting { get; set; }

        /// <summary>
        /// The TimeTriggerType used to set the time of this trigger.
        /// </summary>
        [JsonProperty("time_trigger_type")]
        public virtual TimeTriggerType TimeTriggerType { get; set; }

        /// <summary>
        /// The offset in minutes of the Astronomical Setting fire event against the sunrise/sunset throw.
        /// </summary>
        [JsonProperty("astronomical_offset")]
        public virtual string AstronomicalOffset { get; set; }

        /// <summary>
        /// A shortcut to the TimeTriggerEntry.
        /// </summary>
        [JsonIgnore]
        public TimeTriggerEntry TimeTriggerEntry
        {
            get
            {
                // Returns the first entry with a matching Id, or null when there is no Location or
                // no match.
                return Location == null 
                        ? null 
                        : Location.TimeTriggerEntries
                            .Where(rb => rb.Id == TimeTriggerEntryId)
                            .FirstOrDefault();
            }
            set
            {
                TimeTriggerEntryId = value != null ? value.Id : Guid.Empty;
            }
        }

        /// <summary>
        /// The ID of the TimeTriggerEntry referenced as a convenience.
        /// </summary>
        [JsonProperty("time_trigger_entry_id")]
        public Guid TimeTriggerEntryId { get; set; }

        /// <summary>
        /// The Scene whose configuration manager this object represents.
        /// </summary>
        [JsonIgnore]
        public Scene Scene
        {
            get
            {
                Scene retVal = null;
                // ScenesById is keyed by Id; a miss or a missing Location yields null.
                if (Location != null)
                    Location.ScenesById.TryGetValue(SceneId, out retVal);
                return retVal;
            }
            set
            {
                SceneId = value != null ? value.Id : Guid.Empty;
            }
        }

        /// <summary>
        /// The ID of the Scene referenced by this TimeTrigger.
        /// </summary>
        [JsonProperty("scene_id")]
        public virtual Guid SceneId { get; set; }

        [JsonIgnore]
        public Device SourceDevice
        {
            get
            {
                // Looks only among the Location's provisioned devices, so an unprovisioned device
                // Id resolves to null.
                return Location == null
                    ? null
                    : Location.ProvisionedDevices
                        .Where(rc => rc.Id == SourceDeviceId)
                        .FirstOrDefault();
            }
            set
            {
                SourceDeviceId = value != null ? value.Id : Guid.Empty;
            }
        }

        [JsonProperty("device_id")]
        public Guid SourceDeviceId { get; set; }

        [JsonConstructor]
        internal TimeTrigger() // For deserialization
        {
            // As with DmxTrigger, the type is fixed in the constructor because it is not a JSON
            // member here.
            TriggerType = TriggerTypes.Time;
        }

        public TimeTrigger(Location location)
        {
            TriggerType = TriggerTypes.Time;
            // The Location must not be null; registration makes Scene, SourceDevice and
            // TimeTriggerEntry resolvable.
            location.AddAssociation(this);
        }

        /// <summary>
        /// Gets the identifier string of this trigger.
        /// </summary>
        public override string GetIdentifier
        {
            get
            {
                return Identifier;
            }
        }

        /// <summary>
        /// Removes the Time Trigger from the Location.
        /// </summary>
        /// <param name="deleteScenes">Optional. If True, deletes any Scene that this time trigger fires. Defaults to False.</param>
        public void Delete(bool deleteScenes = false)
        {
            // The Scene is looked up through Location before the association is removed, since it
            // cannot be resolved once Location is null.
            if (deleteScenes && Scene != null)
                Scene.Delete();
            // Unlike DmxTrigger.Delete, there is no null check here, so calling Delete on an
            // already detached trigger throws NullReferenceException.
            Location.RemoveAssociation(this);
            Location = null;
        }
    }
}
