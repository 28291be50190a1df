using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Oblania.Utils;
using Oblania.Types;
using Oblania.Controller.Controller;
using com.oblania.API.Interfaces;
using Newtonsoft.Json;

public class TimeTriggerEntry : DeviceTemplate, ICanUpdate, ErrorInfo
{
    #region STATICS

    public const string EntryTypeName = "TimeTriggerEntry";

    #endregion

    #region MEMBERS

    protected DateTime startDate;              //start date [JSON level data: start_date]
    protected DateTime endDate;                //end date [JSON level data: end_date]

    private string name;                       //name, via midifier Name		[JSON level data: nickname]
    private string runTime;                    //the time of day we want this to run, this is in 12:00:59pm format		[JSON level data: run_time]
    private string monthlyRule;                //the msp rule as a string		[JSON level data: monthly]
    private EnableMode enableMode;             //whether or not this is enabled or not		[JSON level data: enable_mode]
    private int groupNumber;                   //this is no longer used, but is retained for backwards compatibility		[JSON level data: group_number]
    private TimeTriggerEntryType entryType;    //the type of trigger this is or should be		[JSON level data: timetriggerentry_type]
    private bool enableMbOverride;             //set to true to enable mb override [JSON level data: enable_mb_override]
    private bool photosensorControlled;        //set to true to enable photosensor controlled		[JSON level data: photosensor_controlled]
    private bool buildingCodeEnabled;          //set to true to enable a building code on this Time Trigger		[JSON level data: building_code_enable]
    private bool clampSunriseEnabled;          //if true, we have time ranges for the time trigger entry schedule as it relates to sunrise  [JSON level data: clamp_sunrise_enable]
    private DateTime clampSunriseMin;          //bottom range date for Sunrise time trigger entry time of day (e.g. 6AM in 6AM to 9AM) [JSON level data: clamp_sunrise_min]
    private DateTime clampSunriseMax;          //top range date for Sunrise time trigger entry time of day (e.g. 9AM in 6AM to 9AM) [JSON level data: clamp_sunrise_max]
    private bool clampSunsetEnabled;           //if true, we have time ranges for the time trigger entry schedule as it relates to sunset [JSON level data: clamp_sunset_enable]
    private DateTime clampSunsetMin;           //bottom range date for Sunset time trigger entry time of day (e.g. 4PM in 4PM to 8PM) [JSON level data: clamp_sunset_min]
    private DateTime clampSunsetMax;           //top range date for Sunset time trigger entry time of day (e.g. 8PM in 4PM to 8PM) [JSON level data: clamp_sunset_max]

    private Guid buildingCodeKeypadId;         //If [buildingCodeEnabled] is true, this points to the keypad button to use for the built in code  [JSON level data: building_code_linked_keypad_id]

    private Project location;                  //the project I'm a member of

    private IEnumerable<TimeTrigger> assignments;       //our collection of children
    private Guid triggerOverrideId;            //link this TT to another entry as its trigger override	[JSON level data: trigger_override_id]
    private Guid sceneId;                      //link this TT to a scene		[JSON level data: scene_id]
    private Guid masterGroupId;                //a link to the master group that serves as the "Target" of all of the scenes in this time trigger	[JSON level data: master_group_id, virtual property is ignorenull = true]
    private bool isModified;                   //transient flag, never serialized

    #endregion

    #region PROPERTIES

    /// <summary>
    /// You may be wondering why the JsonPropertyAttribute to set the serialized name is here...  well, it turns out,
    /// the automapping done by NHibernate doesn't render this attribute very well, at all, so if we don't put this in here
    /// the stupid thing thinks that the only valid name for the serialized Json, is "Name", because of this god forsaken mapping.
    /// </summary>
    [JsonProperty("nickname")]
    public virtual string Name
    {
        get { return name; }
        set { name = value; }
    }

    [JsonProperty("run_time")]
    public virtual string RunTime
    {
        get { return runTime; }
        set { runTime = value; }
    }

    [JsonProperty("start_date")]
    public virtual DateTime StartDate
    {
        // Rebuilds the value from whole fields down to seconds, so sub-second ticks never reach
        // the serializer; Kind is kept so local and UTC dates keep their meaning.
        get
        {
            //here, I have to make sure all the fractional parts of the encoded time aren't being saved, since 
            //that was causing issues when loading from file

            return new DateTime(startDate.Year, 
                                startDate.Month, 
                                startDate.Day, 
                                startDate.Hour, 
                                startDate.Minute, 
                                startDate.Second, 
                                startDate.Kind);
        }
        set { startDate = value; }
    }

    [JsonProperty("end_date")]
    public virtual DateTime EndDate
    {
        // Same truncation as StartDate: only year through second and Kind survive, so two dates
        // equal to the second compare equal after a save and reload.
        get
        {
            //here, I have to make sure all the fractional parts of the encoded time aren't being saved, since 
            //that was causing issues when loading from file
            
            return new DateTime(endDate.Year, 
                                endDate.Month, 
                                endDate.Day, 
                                endDate.Hour, 
                                endDate.Minute, 
                                endDate.Second, 
                                endDate.Kind);
        }
        set { endDate = value; }
    }

    [JsonProperty("monthly")]
    public virtual string MonthlyRule
    {
        get { return monthlyRule; }
        set { monthlyRule = value; }
    }

    [JsonProperty("enable_mode")]
    public virtual EnableMode EnableMode
    {
        get { return enableMode; }
        set { enableMode = value; }
    }

    /// <summary>
    /// This is no longer used.  It only exists for backwards compatibility, so existing projects opened with a new version of the software
    /// still have groups for their TTs, but are otherwise not used.
    /// </summary>
    [Obsolete]
    [JsonProperty("group_number")]
    public virtual int GroupNumber
    {
        get { return groupNumber; }
        set { groupNumber = value; }
    }
    
    [JsonProperty("timetriggerentry_type")]
    public virtual TimeTriggerEntryType EntryType
    { 
        get { return entryType; }
        set { entryType = value; }
    }

    /// <summary>
    /// Designates whether or not we're allowed to override this time trigger with a micro-switch that is configured
    /// via microbridge to either "Toggle" or "Toggle Operator Override"
    /// </summary>
    [JsonProperty("enable_mb_override")]
    public virtual bool EnableMbOverride
    {
        get { return enableMbOverride; }
        set { enableMbOverride = value; }
    }

    /// <summary>
    /// Controls whether or not this Time Trigger should run based on whether or not its in a high LUX or low LUX state
    /// </summary>
    [JsonProperty("photosensor_controlled")]
    public virtual bool PhotosensorControlled
    {
        get { return photosensorControlled; }
        set { photosensorControlled = value; }
    }

    /// <summary>
    /// Controls whether or not a building code is required for us to evaluate this time trigger's scene
    /// </summary>
    [JsonProperty("building_code_enable")]
    public virtual bool BuildingCodeEnabled
    {
        get { return buildingCodeEnabled; }
        set { buildingCodeEnabled = value; }
    }

    /// <summary>
    /// Controls whether or not we clamp the sunrise to the top time (i.e. for 6AM to 9AM, we push all times after 9ish AM over to a fixed 9AM time)
    /// </summary>
    [JsonProperty("clamp_sunrise_enable")]
    public bool ClampSunriseEnabled
    {
        get { return clampSunriseEnabled; }
        set { clampSunriseEnabled = value; }
    }

    /// <summary>
    /// The minimum DateTime value
    /// </summary>
    [JsonProperty("clamp_sunrise_min")]
    public DateTime ClampSunriseMin
    {
        get { return clampSunriseMin; }
        set { clampSunriseMin = value; }
    }

    /// <summary>
    /// The max DateTime value here
    /// </summary>
    [JsonProperty("clamp_sunrise_max")]
    public DateTime ClampSunriseMax
    {
        get { return clampSunriseMax; }
        set { clampSunriseMax = value; }
    }

    /// <summary>
    /// Controls whether or not we clamp the sunset to the top time (i.e. for 6PM to 9PM, we push all times after 9ish PM over to a fixed 9PM time)
    /// </summary>
    [JsonProperty("clamp_sunset_enable")]
    public bool ClampSunsetEnabled
    {
        get { return clampSunsetEnabled; }
        set { clampSunsetEnabled = value; }
    }

    /// <summary>
    /// The minimum DateTime value
    /// </summary>
    [JsonProperty("clamp_sunset_min")]
    public DateTime ClampSunsetMin
    {
        get { return clampSunsetMin; }
        set { clampSunsetMin = value; }
    }

    /// <summary>
    /// The max DateTime value here
    /// </summary>
    [JsonProperty("clamp_sunset_max")]
    public DateTime ClampSunsetMax
    {
        get { return clampSunsetMax; }
        set { clampSunsetMax = value; }
    }

    /// <summary>
    /// The building code keypad button I should link for the timetriggerentry's album trigger
    /// </summary>
    [JsonIgnore]
    public virtual Keypad BuildingCodeKeypad
    {
        get
        {
            Keypad linked_keypad = null;
            // With no project the lookup is skipped and null is returned, as it is for an id with
            // no matching keypad, including Guid.Empty.
            if(Location != null)
                Location.keypadsById.TryGetValue(BuildingCodeKeypadId, out linked_keypad);

            return linked_keypad;
        }
        set
        {
            // Assigning null stores Guid.Empty, which the getter then resolves to null.
            BuildingCodeKeypadId = value == null ? Guid.Empty : value.Id;
        }
    }

    /// <summary>
    /// The building code keyapd button UUID to link to
    /// </summary>
    [JsonProperty("building_code_linked_keypad_id")]
    public virtual Guid BuildingCodeKeypadId
    {
        get { return buildingCodeKeypadId; }
        set { buildingCodeKeypadId = value; }
    }

    [JsonProperty("location")]
    public Project Location
    {
        get { return location; }
        set { location = value; }
    }

    [JsonIgnore]
    public virtual IEnumerable<TimeTrigger> Assignments
    {
        //I wish C# had Covariance...
        get { return assignments; }
        set { assignments = value; }
    }
    
    /// <summary>
    /// our collection of children
    /// </summary>
    [JsonIgnore]
    public virtual IEnumerable<TimeTrigger> OwnedAssignments
    {
        get
        {
            // A detached entry returns a fresh empty set instead of null, so callers can enumerate
            // without checking.
            if (Location == null)
                return new HashSet<TimeTrigger>();

            // Lazy query over the project's triggers, filtered by owner id; it is re-evaluated on
            // each pass, so callers that change TimeTriggerEntryId while iterating must call
            // ToList first.
            return Location.TimeTriggers.Where(for_me => for_me.TimeTriggerEntryId == this.Id);
        }

        set
        {
            // Clears before assigning, so the result holds only the given triggers; each cleared
            // trigger is also unlinked.
            ClearEntries();
            AssignEntries(value);
        }
    }

    /// <summary>
    /// the entry that TriggerOverrideId points to
    /// </summary>
    [JsonIgnore]
    public virtual TimeTriggerEntry TriggerOverride
    {
        get
        {
            if (Location == null)
                return null;

            // Returns the first entry whose id matches; an empty id or one with no match gives
            // null.
            return Location.TimeTriggerEntries.Where(trigger => trigger.Id == TriggerOverrideId).FirstOrDefault();
        }

        set
        {
            TriggerOverrideId = value == null ? Guid.Empty : value.Id;
        }
    }

    [JsonProperty("trigger_override_id")]
    public virtual Guid TriggerOverrideId
    {
        get { return triggerOverrideId; }
        set { triggerOverrideId = value; }
    }

    /// <summary>
    /// this member links this TT to a scene
    /// </summary>
    [JsonIgnore]
    public virtual Scene Scene
    {
        get
        {
            Scene scene = null;
            if (Location != null)
                Location.scenesById.TryGetValue(SceneId, out scene);

            return scene;
        }
        set
        {
            SceneId = value == null ? Guid.Empty : value.Id;
        }
    }
    
    [JsonProperty("scene_id")]
    public virtual Guid SceneId
    {
        get { return sceneId; }
        set { sceneId = value; }
    }

    [JsonProperty("master_group_id", NullValueHandling = NullValueHandling.Ignore)]
    public virtual Guid MasterGroupId
    {
        get { return masterGroupId; }
        set { masterGroupId = value; }
    }

    [JsonIgnore]
    public virtual MasterGroup MasterGroup
    {
        get
        {
            if (Location == null)
                return null;

            return Location.MasterGroups.Where(timing => timing.Id == MasterGroupId).FirstOrDefault();
        }
        set
        {
            MasterGroupId = value == null ? Guid.Empty : value.Id;
        }
    }

    [JsonIgnore]
    public bool IsModified
    {
        get { return isModified; }
        set { isModified = value; }
    }
    

    #endregion

    #region DERIVED PROPERTIES

    /// <summary>
    /// The sunrise and sunset windows; a full day unless clamping is enabled
    /// </summary>
    [JsonIgnore]
    public ClampWindows ClampWindows
    {
        get
        {
            // Default windows span the whole day, 00:00 to 23:59, for both sunrise and sunset;
            // clamping replaces only the side that is enabled.
            ClampWindows return_val = new ClampWindows( 
                new TimeOfDay2(0, 0), 
                new TimeOfDay2(23, 59),
                new TimeOfDay2(0, 0), 
                new TimeOfDay2(23, 59) );

            if (ClampSunriseEnabled)
            {
                // Only hour and minute of the stored DateTime are used; the date part is ignored,
                // so 06:30 on any day gives 6:30.
                return_val.Sunrise_Lower_Bound = NormalizedLocationTime(ClampSunriseMin);
                return_val.Sunrise_Upper_Bound = NormalizedLocationTime(ClampSunriseMax);

            }

            if (ClampSunsetEnabled)
            {
                return_val.Sunset_Lower_Bound = NormalizedLocationTime(ClampSunsetMin);
                return_val.Sunset_Upper_Bound = NormalizedLocationTime(ClampSunsetMax);
            }

            return return_val;
        }
    }
    
    /// <summary>
    /// Reduces the time to its hour and minute
    /// </summary>
    /// <param name="real_time"></param>
    /// <returns></returns>
    private TimeOfDay2 NormalizedLocationTime(DateTime real_time)
    {
        // Seconds and the date are dropped; DateTime.Hour is 0 to 23 and Minute 0 to 59, so the
        // byte casts never overflow.
        return new TimeOfDay2( (byte) real_time.Hour, (byte) real_time.Minute );
    }

    #endregion

    #region METHODS
    
    [JsonConstructor]
    internal TimeTriggerEntry()
    {
        this.EnableMbOverride = false;
    }

    public TimeTriggerEntry( Project i_project)
    {
        this.EnableMbOverride = false;
        // Picks a name not already used by the project's entries, based on the default label.
        this.Name = NameUtils.MakeUniqueName(StringTable.GetString(15994),
                                             i_project.TimeTriggerEntries.Select(for_real => for_real.Name), true);

        this.EnableMode = EnableMode.TURN_ON;
        this.MonthlyRule = string.Empty;
        this.RunTime = StringTable.GetString(15987);
    
        // The entry joins the project before the master group is made, so the new group is created
        // against a project that already holds this entry.
        i_project.AddChild(this);

        this.MasterGroup = new MasterGroup( i_project );
    }

    public string TypeLabel
    {
        get { return StringTable.GetString(15981); }
    }

    public void UnassignEntry(TimeTrigger i_entry)
    {
        // The owner id is cleared first so the trigger no longer shows up in OwnedAssignments,
        // then it is unlinked with force set.
        i_entry.TimeTriggerEntryId = Guid.Empty;
        i_entry.Unlink(true);
    }

    public void UnassignEntries(IEnumerable<TimeTrigger> i_entries)
    {
        foreach (TimeTrigger i_entry in i_entries)
        {
            UnassignEntry(i_entry);
        }
    }

    public void AssignEntry(TimeTrigger i_entry)
    {
        // Only the owner id is set; no unlink or other bookkeeping takes place, unlike
        // UnassignEntry.
        i_entry.TimeTriggerEntryId = this.Id;
    }

    public void AssignEntries(IEnumerable<TimeTrigger> i_entries)
    {
        foreach (TimeTrigger i_entry in i_entries)
        {
            AssignEntry(i_entry);
        }
    }

    /// <summary>
    /// Removes all TTEs from a TT
    /// </summary>
    public void ClearEntries()
    {
        // ToList copies the lazy query first, because unassigning changes the owner ids it filters
        // on and would alter the sequence mid-loop.
        UnassignEntries(OwnedAssignments.ToList());
    }

    public IEnumerable<Device> GetOtherDevices(Device scene_to_exclude)
    {
        // scene_to_exclude must not be null, and every owned trigger must have a DeviceRef, or the
        // Id access throws.
        return OwnedAssignments.Select(kttei => kttei.DeviceRef).Where(scene => scene.Id != scene_to_exclude.Id);
    }

    /// <summary>
    /// get the groups, walking down from the project's first group, that have an enabled light state in
    /// the scene of one of our time triggers
    /// </summary>
    /// <returns></returns>
    public IEnumerable<ContentTarget> GetMatchingZoneGroups()
    {
        // A set, so a group reached along more than one path is returned once.
        HashSet<ContentTarget> return_val = new HashSet<ContentTarget>();

        Stack<LightingGroup> sifolders = new Stack<LightingGroup>();
        // Location must be set; with no project this throws. The walk starts at the project's
        // first group and moves through ActiveParents.
        sifolders.Push(Location.FirstGroup);

        while (sifolders.Any())
        {
            LightingGroup folder = sifolders.Pop();

            bool has_ttp_trigger_link = false;
            foreach (var ttp in this.OwnedAssignments)
            {
                if (ttp.Options != null)
                {
                    LightState kp = ttp.Options.GetLightState(folder);

                    if (kp != null && kp.IsEnabled )
                    {
                        return_val.Add((ContentTarget)folder);
                        has_ttp_trigger_link = true;
                        // One enabled light state in any owned trigger's scene is enough to take
                        // the group, so the search stops at the first hit.
                        break;
                    }
                }
            }

            //only push more folders if we don't have a TTP trigger
            if(!has_ttp_trigger_link)
                foreach (var f in folder.ActiveParents) sifolders.Push(f);
        }

        return return_val;
    }

    public bool ContainsZone(LightingGroup scene_folder)
    {
        foreach(var ttp in this.OwnedAssignments)
        {
            if (ttp.Options != null)
            {
                LightState kp = ttp.Options.GetLightState(scene_folder);
                // Only enabled states count; a trigger with no scene or no state for the group is
                // skipped.
                if (kp != null && kp.IsEnabled )
                    return true;
            }
        }

        return false;
    }

    public static string EnableModeLabel(EnableMode i_mode)
    {
        // Values not listed fall through and give an empty label.
        string mode_to_return = "";

        switch (i_mode)
        {
            case EnableMode.TURN_ON:
                mode_to_return = StringTable.GetString(15890);
                break;
            case EnableMode.TURN_OFF:
                mode_to_return = StringTable.GetString(15930);
                break;
            case EnableMode.DISABLED:
                mode_to_return = StringTable.GetString(8862);
                break;
            default:
                break;
        }


        return mode_to_return;
    }
    
    public Scene CreateScene()
    {
        if (Location == null)
            return null;

        //find the first dead ID for the name (e.g. "Activate 3" is free but "Activate 1" and "Activate 2" are not, it finds 3)
        IEnumerable<int> taken = Location.Scenes.Where(scene => scene.SceneType == Scene.SceneKind.Branching)
                                                  .OrderBy(scene => scene.TimeTriggerGroupNum)
                                                  .Select(real_scene => real_scene.TimeTriggerGroupNum);
        int i = 0;
        // Finds the smallest number not taken, starting at 0. Contains walks the query again each
        // pass. Past 120 it throws, so at most 121 numbers (0 to 120) can be handed out.
        while (taken.Contains(i))
        {
            ++i;
            if (i > 120)
                throw new Exception(StringTable.GetString(15921));
        }

        Scene new_scene = new Scene(Location);
        // The new scene gets the project's next logical index; the shown name is one-based, so
        // number 2 is named with suffix 3.
        new_scene.LogicalId = Location.NextSceneIndex();
        new_scene.SceneType = Scene.SceneKind.Branching;
        new_scene.TimeTriggerGroupNum = i;
        new_scene.Name = StringTable.GetString(8214) + (i + 1);

        // This entry now points at the new scene, replacing any earlier link.
        SceneId = new_scene.Id;

        return new_scene;
    }

    /// <summary>
    /// Returns the project's scene for our group number, creating one if there is none; only when the entry turns on
    /// </summary>
    /// <returns></returns>
    [Obsolete]
    public Scene GetOrCreateLegacyScene()
    {
        Scene new_scene = null;

        // Only a TURN_ON entry with a project gets a scene; otherwise null is returned.
        if (Location != null && EnableMode == EnableMode.TURN_ON)
        {
            // Uses the obsolete group number, so older projects still map entries to their group's
            // scene.
            new_scene = Location.GetSceneForGroup(this.GroupNumber);

            //create a default scene if we get back a null scene
            if (new_scene == null)
            {
                new_scene = new Scene(Location);
                new_scene.LogicalId = Location.NextSceneIndex(); //setting up cell 0
                new_scene.SceneType = Scene.SceneKind.Branching;
                new_scene.TimeTriggerGroupNum = this.GroupNumber;

                new_scene.Name = StringTable.GetString(16328) + (this.GroupNumber + 1);
            }
        }

        return new_scene;
    }

    public static string EntryTypeLabel(TimeTriggerEntryType i_mode)
    {
        // Types not listed fall through and give an empty label.
        string mode_to_return = "";

        switch (i_mode)
        {
            case TimeTriggerEntryType.Watchdog:
                mode_to_return = StringTable.GetString(16380);
                break;
            case TimeTriggerEntryType.MicroScheduler:
                mode_to_return = StringTable.GetString(16372);
                break;
            case TimeTriggerEntryType.Standard:
                mode_to_return = StringTable.GetString(16355);
                break;
            case TimeTriggerEntryType.Monthly:
                mode_to_return = StringTable.GetString(16357);
                break;
            default:
                break;
        }


        return mode_to_return;
    }

    public string Describe()
    {
        return StringTable.GetString(16285) + this.Name + StringTable.GetString(16260) + this.EntryType.ToString();
    }

    /// <summary>
    /// description: unlinks the time triggers of the TT and removes it from the project
    /// output     : none
    /// return     : [void]
    /// </summary>
    /// <param name="i_force">passed on to each time trigger when it is unlinked</param>
    public void DetachFromSite(bool i_force = false)
    {
        // Copied to a list, since unlinking can change the owner query; Location must be set, or
        // the RemoveChild call throws.
        foreach(var tte in OwnedAssignments.ToList())
        {
            tte.Unlink(i_force);
        }
        
        Location.RemoveChild(this);
        // Cleared after removal, so the entry's lookups all return null or empty from here on.
        Location = null;
    }

    public override void Reset()
    {
        // Triggers and override links are moved to the new id before Id changes, since both are
        // found by matching the old Id.
        Guid new_gem = GuidFactory.NewGuid();

        //need to change all the TT entries' GEM so we know they are valid
        foreach (var tte in OwnedAssignments.ToList())
        {
            tte.TimeTriggerEntryId = new_gem;
        }

        //if entries in the project use us as their trigger override, update them to our new id
        if(Location != null)
        {
            // Entries that use this one as their trigger override, this entry included, are moved
            // to the new id so the links survive.
            foreach (var dm in Location.TimeTriggerEntries.Where(real_dm => real_dm.TriggerOverrideId == this.Id))
            {
                dm.TriggerOverrideId = new_gem;
            }
        }
       
        Id = new_gem;

        createdAt = SystemClock.Now;
        updatedAt = SystemClock.Now;
    }


    /// <summary>
    /// Copies the settings, the scene and the time triggers of the template entry found in the parent project.
    /// </summary>
    public void CopyFromTemplate()
    {
        // Location must be set. The template is looked up in the parent project by TemplateId; an
        // empty id, no parent, or no match leaves the entry unchanged.
        if (TemplateId != Guid.Empty && Location.Parent2 != null)
        {
            Project proj = Location.Parent2 as Project;

            //see if we have this thing in our project...
            TimeTriggerEntry saved_ttentry = proj.TimeTriggerEntries.Where(ttentry => ttentry.Id == TemplateId).FirstOrDefault();
            if (saved_ttentry != null)
            {
                Name = saved_ttentry.Name;
                RunTime = saved_ttentry.RunTime;
                StartDate = saved_ttentry.StartDate;
                EndDate = saved_ttentry.EndDate;
                MonthlyRule = saved_ttentry.MonthlyRule;
                EnableMode = saved_ttentry.EnableMode;
                
                //stuff that has children and will need to be regenerated...
                if (saved_ttentry.Scene != null)
                {
                    // CreateScene takes a fresh free number and repoints SceneId; it returns null
                    // with no project, though Location is already required above.
                    Scene new_scene = CreateScene();
                    new_scene.Parent2 = saved_ttentry.Scene;
                    new_scene.CopyFromTemplate();
                }

                EntryType = saved_ttentry.EntryType;
                EnableMbOverride = saved_ttentry.EnableMbOverride;
                BuildingCodeEnabled = saved_ttentry.BuildingCodeEnabled;
                ClampSunriseEnabled = saved_ttentry.ClampSunriseEnabled;
                ClampSunriseMax = saved_ttentry.ClampSunriseMax;
                ClampSunriseMin = saved_ttentry.ClampSunriseMin;
                ClampSunsetEnabled = saved_ttentry.ClampSunsetEnabled;
                ClampSunsetMax = saved_ttentry.ClampSunsetMax;
                ClampSunsetMin = saved_ttentry.ClampSunsetMin;


                //take all the existing TTEntries and dump it out of this one's membership...
                foreach (var tte in OwnedAssignments.ToList())
                {
                    tte.Unlink(true);
                }

                //recreate the TTEs
                foreach (var tte in saved_ttentry.OwnedAssignments)
                {
                    TimeTrigger new_tte = new TimeTrigger(Location);
                    // The new trigger is owned by this entry before its fields are copied.
                    new_tte.TimeTriggerEntry = this;

                    new_tte.LoopTime = tte.LoopTime;
                    new_tte.LoopStart = tte.LoopStart;
                    new_tte.LoopOffset = tte.LoopOffset;
                    new_tte.LoopEnd = tte.LoopEnd;
                    new_tte.ManualTime = tte.ManualTime;
                    new_tte.AstronomicalSetting = tte.AstronomicalSetting;
                    new_tte.TimeTriggerType = tte.TimeTriggerType;
                    new_tte.AstronomicalOffset = tte.AstronomicalOffset;

                    //when looking up scenes, account for the project merge (i.e. we might be in a different project, so I need
                    //to generate these new scenes)
                    if (tte.Options != null)
                    {
                        // Each template trigger's scene is rebuilt in this project from its id as
                        // the template, since the source scene may belong to another project.
                        Scene real_scene = new Scene(Location);
                        real_scene.LogicalId = Location.NextSceneIndex();
                        real_scene.TemplateId = tte.Options.Id;
                        real_scene.CopyFromTemplate();

                        new_tte.Options = real_scene;
                    }
                }
            }
        }
    }        

    #endregion
}
