/*
 * Represents a scheduled show entry that is serialized to JSON and kept in a Location. Related
 * entities (scene, override entry, master group, linked keypad) are stored only as Guid ids and
 * resolved on each read through the Location's collections, so every such getter yields null or an
 * empty set when Location is null. Time triggers are not held in a list: they are found by
 * filtering the Location's triggers on TimeTriggerEntryId, so linking or unlinking a trigger means
 * setting that id. CopyFromTemplate rebuilds fields, show group scene and triggers from a template
 * location, and Recreate moves everything pointing at this entry onto a fresh Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Oblania.Controller;
using Oblania.Data.Services.Helpers;
using Newtonsoft.Json;

namespace Oblania.Data.Entities
{
	/// <summary>
	/// Stores information about a when a scene will run it's trigger group contents.
	/// </summary>
	public class TimeTriggerEntry : TemplatedItem, ILocatable, ITimeTriggerEntryForExport
	{
		public const string Identifier = "TimeTriggerEntry";

		[JsonProperty("nickname")]
		public virtual string Name { get; set; }

		[JsonProperty("run_time")]
		public virtual string RunTime { get; set; }

		[JsonProperty("start_date")]
		public virtual DateTime StartDate
		{
			// The getter rebuilds the value from its parts down to whole seconds, so sub-second
			// ticks are dropped while Kind is kept; for example, a stored 10:15:30.750 reads back
			// as 10:15:30.000. The setter stores the full value.
			get { return new DateTime(startDate.Year, startDate.Month, startDate.Day, startDate.Hour, startDate.Minute, startDate.Second, startDate.Kind); }
			set { startDate = value; }
		}

		protected DateTime startDate;

		[JsonProperty("end_date")]
		public virtual DateTime EndDate
		{
			// Reads truncate to whole seconds in the same way as StartDate.
			get { return new DateTime(endDate.Year, endDate.Month, endDate.Day, endDate.Hour, endDate.Minute, endDate.Second, endDate.Kind); }
			set { endDate = value; }
		}

		protected DateTime endDate;

		[JsonProperty("monthly")]
		public virtual string Monthly { get; set; }

		[JsonProperty("enable_mode")]
		public virtual TimeTriggerEnableMode TimeTriggerEnableMode { get; set; }

		/// <summary>
		/// In this class it is read only by FindOrCreateShowEnableScene, as the group number of the
		/// show enable scene to look up.
		/// </summary>
		[Obsolete]
		[JsonProperty("group_number")]
		public virtual int TimeTriggerGroupNumber { get; set; }

		[JsonProperty("timetriggerentry_type")]
		public virtual Controller.Controller.TimeTriggerEntryType TimeTriggerEntryType { get; set; }

		[JsonProperty("enable_mb_override")]
		public virtual bool EnableMBOverride { get; set; }

		[JsonProperty("photosensor_controlled")]
		public virtual bool PhotosensorControlled { get; set; }

		[JsonProperty("building_code_enable")]
		public virtual bool BuildingCodeEnable { get; set; }

		//---------------------------------------------------
		#region CircadianControlV2 Astro Clamps
		[JsonProperty("clamp_sunrise_enable")]
		public bool ClampSunriseEnable { get; set; }

		[JsonProperty("clamp_sunrise_min")]
		public DateTime ClampSunriseMin { get; set; }

		[JsonProperty("clamp_sunrise_max")]
		public DateTime ClampSunriseMax { get; set; }

		[JsonProperty("clamp_sunset_enable")]
		public bool ClampSunsetEnable { get; set; }

		[JsonProperty("clamp_sunset_min")]
		public DateTime ClampSunsetMin { get; set; }

		[JsonProperty("clamp_sunset_max")]
		public DateTime ClampSunsetMax { get; set; }

		[JsonIgnore]
		public AstroClampData AstroClampData
		{
			get
			{
				// The defaults span 00:00 to 23:59, so a clamp whose enable flag is off yields the
				// full-day range.
				var minutes_0 = new MinutesOfDay((byte) 0, (byte) 0);
				var minutes_240 = new MinutesOfDay((byte) 23, (byte) 59);
				var data = new AstroClampData(minutes_0, minutes_240, minutes_0, minutes_240);

				if (ClampSunriseEnable)
				{
					data.SunriseClampMin = toMinutes(ClampSunriseMin);
					data.SunriseClampMax = toMinutes(ClampSunriseMax);
				}

				if (ClampSunsetEnable)
				{
					data.SunsetClampMin = toMinutes(ClampSunsetMin);
					data.SunsetClampMax = toMinutes(ClampSunsetMax);
				}

				return data;
			}
		}

		/// <summary>
		/// Only the hour and minute are kept, and the date is ignored; for example, 06:45 on any
		/// day becomes MinutesOfDay(6, 45). Both values fit in a byte (0–23 and 0–59).
		/// </summary>
		MinutesOfDay toMinutes(DateTime dt)
		{
			return new MinutesOfDay((byte) dt.Hour, (byte) dt.Minute);
		}

		#endregion
		//---------------------------------------------------

		[JsonProperty("building_code_linked_keypad_id")]
		public virtual Guid BuildingCodeLinkedKeypadId { get; set; }

		[JsonIgnore]
		public virtual Keypad BuildingCodeLinkedKeypad
		{
			get
			{
				Keypad ret = null;
				// Returns null when there is no Location or when the id, including Guid.Empty, is
				// not in the location's keypad map.
				if (this.Location != null)
					this.Location.KeypadsById.TryGetValue(this.BuildingCodeLinkedKeypadId, out ret);
				return ret;
			}
			// Assigning null unlinks the keypad by storing Guid.Empty.
			set { this.BuildingCodeLinkedKeypadId = value != null ? value.Id : Guid.Empty; }
		}

		[JsonProperty("location")]
		public Location Location { get; set; }

		[JsonIgnore]
		public virtual IEnumerable<TimeTrigger> LegacyTimeTriggers { get; set; }

		[JsonIgnore]
		public virtual IEnumerable<TimeTrigger> TimeTriggers
		{
			get
			{
				// The filter below is lazy, so each enumeration reflects the Location's current
				// triggers and their current TimeTriggerEntryId values.
				if (Location == null) return new HashSet<TimeTrigger>();
				return Location.TimeTriggers.Where(pv => pv.TimeTriggerEntryId == Id);
			}
			set
			{
				// Replacing the set deletes every current trigger through RemoveTrigger, then
				// points each given trigger at this entry's Id.
				ClearTriggers();
				AddTriggers(value);
			}
		}

		[JsonIgnore]
		public virtual TimeTriggerEntry TriggerOverride
		{
			get
			{
				if (Location == null) return null;
				// Returns the first entry whose Id equals OverrideId, or null if none matches.
				return Location.TimeTriggerEntries.Where(pw => pw.Id == OverrideId).FirstOrDefault();
			}
			set { OverrideId = value != null ? value.Id : Guid.Empty; }
		}

		[JsonProperty("trigger_override_id")]
		public virtual Guid OverrideId { get; set; }

		[JsonIgnore]
		public virtual Scene Scene
		{
			get
			{
				Scene ret = null;
				if (this.Location != null)
					this.Location.ScenesById.TryGetValue(this.SceneId, out ret);
				return ret;
			}
			set { this.SceneId = value != null ? value.Id : Guid.Empty; }
		}

		[JsonProperty("scene_id")]
		public virtual Guid SceneId { get; set; }

		[JsonProperty("master_group_id", NullValueHandling = NullValueHandling.Ignore)]
		public virtual Guid MasterGroupId { get; set; }

		[JsonIgnore]
		public virtual MasterGroup MasterGroup
		{
			get
			{
				if (Location == null) return null;
				return Location.MasterGroups.Where(px => px.Id == MasterGroupId).FirstOrDefault();
			}
			set
			{
				MasterGroupId = value != null ? value.Id : Guid.Empty;
			}
		}

		[JsonIgnore]
		public bool IsExportingTimeTriggerEntry { get; set; }

		[JsonConstructor]
		internal TimeTriggerEntry()
		{
			this.EnableMBOverride = false;
		}

		public TimeTriggerEntry(Location location)
		{
			this.EnableMBOverride = false;
			// The name is built from the "New Show" template and the names that the location's
			// entries already use.
			this.Name = StringHelpers.CreateAllowedNameFromTemplate("New Show", location.TimeTriggerEntries.Select(pz => pz.Name), true);
			this.TimeTriggerEnableMode = TimeTriggerEnableMode.SHOW_WITH_GRP;
			this.Monthly = string.Empty;
			// The default run time lists the seven values 0 through 6.
			this.RunTime = "0,1,2,3,4,5,6";
			location.AddAssociation(this);
			// The new master group is linked only by its Id; the MasterGroup getter finds it again
			// through Location.MasterGroups.
			this.MasterGroup = new MasterGroup(location);
		}

		#region ITimeTriggerEntryForExport Members

		public string GetIdentifier
		{
			get { return Identifier; }
		}

		public void RemoveTrigger(TimeTrigger tt)
		{
			// The back reference is cleared before deletion, so the trigger drops out of
			// TimeTriggers.
			tt.TimeTriggerEntryId = Guid.Empty;
			tt.Delete(true);
		}

		public void RemoveTriggers(IEnumerable<TimeTrigger> triggers)
		{
			foreach (var tt in triggers)
			{
				RemoveTrigger(tt);
			}
		}

		public void AddTrigger(TimeTrigger tt)
		{
			// Linking only sets the back reference; the trigger appears in TimeTriggers only if it
			// is also in Location.TimeTriggers.
			tt.TimeTriggerEntryId = Id;
		}

		public void AddTriggers(IEnumerable<TimeTrigger> triggers)
		{
			foreach (var tt in triggers)
			{
				AddTrigger(tt);
			}
		}

		public void ClearTriggers()
		{
			// A snapshot is taken because RemoveTrigger changes TimeTriggerEntryId, and that would
			// alter the lazily filtered sequence during iteration.
			RemoveTriggers(TimeTriggers.ToList());
		}

		public IEnumerable<Device> GetPreviousTimeTriggerRunners(Device newTimeTriggerRuner)
		{
			// Returns the source devices of this entry's triggers, except those whose Id equals
			// the new runner's Id. A device appears once per trigger that uses it.
			return TimeTriggers.Select(pz => pz.SourceDevice).Where(qf => qf.Id != newTimeTriggerRuner.Id);
		}

		/// <summary>
		/// Finds all groups that can be affected by this timetrigger
		/// </summary>
		public IEnumerable<ContentTarget> GetAllTargets()
		{
			// Depth-first walk from the root group. A group is added when any trigger's scene maps
			// an enabled state for it, and its subgroups are pushed only when it was not added, so
			// the result holds the topmost affected groups. For example, if the root is not
			// enabled but child A is, A is added and A's subgroups are never visited. Requires a
			// non-null Location.
			var contentTargets = new HashSet<ContentTarget>();
			var stck = new Stack<Group>();
			// start with the root group
			stck.Push(Location.RootGroup); 

			while (stck.Any())
			{
				var grp = stck.Pop();
				bool resolved = false;
				foreach (TimeTrigger tt in TimeTriggers)
				{
					if (tt.Scene != null)
					{
						// A null state means the scene has nothing mapped for this group, so the
						// next trigger is tried.
						SceneState state = tt.Scene.MapSceneState(grp);
						if (state != null && state.IsEnabled)
						{
							contentTargets.Add(grp);
							resolved = true;
							break;
						}
					}
				}

				// no need to go further down if we've marked this group already
				if (!resolved)
				{
					foreach (Group subGroup in grp.OrgSubGroups)
					{
						stck.Push(subGroup);
					}
				}
			}

			return contentTargets;
		}

		public bool EffectsGroup(Group group)
		{
			// Uses the same test as GetAllTargets, but for one group only, with no walk into
			// subgroups.
			foreach (TimeTrigger tt in TimeTriggers)
			{
				if (tt.Scene != null)
				{
					var state = tt.Scene.MapSceneState(group);
					if (state != null && state.IsEnabled) return true;
				}
			}

			return false;
		}

		#endregion

		public static string TimeTriggerEnableMode_ToString(TimeTriggerEnableMode mode)
		{
			// Modes not listed below produce an empty string.
			string name = "";
			switch (mode)
			{
				case TimeTriggerEnableMode.SHOW_WITH_GRP:
					name = "Trigger with Show Group";
					break;

				case TimeTriggerEnableMode.RUN_ALWAYS:
					name = "Run Always";
					break;

				case TimeTriggerEnableMode.AUTO_DISABLE:
					name = "Disabled";
					break;
			}
			return name;
		}

		public Scene AssignNextAvailableTriggerGroup()
		{
			if (Location == null) return null;
			// Finds the lowest TimeTriggerGroupNum that no ShowEnable scene uses. For example,
			// with 0, 1 and 3 taken, 2 is chosen and the scene is named "Show Group 3". The
			// highest number that can be assigned is 120; once 0 through 120 are all taken, the
			// counter reaches 121 and the method throws.
			IEnumerable<Scene> showEnableScenes = Location.Scenes.Where(pz => pz.SceneType == Scene.SceneTypes.ShowEnable);
			var sorted = showEnableScenes.OrderBy(pz => pz.TimeTriggerGroupNum);
			var existingGroupIds = sorted.Select(pz => pz.TimeTriggerGroupNum);
			int nextAvailableId = 0;
			while (existingGroupIds.Contains(nextAvailableId))
			{
				nextAvailableId++;
				if (nextAvailableId > 120)
				{
					throw new Exception("No more available show trigger groups.");
				}
			}
			var ret = new Scene(Location);
			ret.LogicalIdentifier = Location.GetNextSceneId();
			ret.SceneType = Scene.SceneTypes.ShowEnable;
			ret.TimeTriggerGroupNum = nextAvailableId;
			ret.Name = "Show Group " + (nextAvailableId + 1);
			// The new scene replaces this entry's previous SceneId.
			Scene = ret;
			return ret;
		}

		[Obsolete]
		public Scene FindOrCreateShowEnableScene()
		{
			Scene ret = null;
			// A lookup or creation happens only with a Location and in SHOW_WITH_GRP mode;
			// otherwise the result is null. A newly created scene is not assigned to this entry's
			// Scene.
			if (Location != null && TimeTriggerEnableMode == TimeTriggerEnableMode.SHOW_WITH_GRP)
			{
				ret = Location.GetShowEnableScene(TimeTriggerGroupNumber);

				if (ret == null)
				{
					ret = new Scene(Location);
					ret.LogicalIdentifier = Location.GetNextSceneId();
					ret.SceneType = Scene.SceneTypes.ShowEnable;
					ret.TimeTriggerGroupNum = TimeTriggerGroupNumber;
					ret.Name = "Show Trigger Group " + (TimeTriggerGroupNumber + 1);
				}
			}
			return ret;
		}

		public static string TimeTriggerEntryType_ToString(Controller.Controller.TimeTriggerEntryType type)
		{
			// Types not listed below produce an empty string.
			string name = "";
			switch (type)
			{
				case Controller.Controller.TimeTriggerEntryType.MONTHLY:
					name = "Monthly";
					break;
				case Controller.Controller.TimeTriggerEntryType.RANGE:
					name = "Date Range";
					break;
				case Controller.Controller.TimeTriggerEntryType.DAILY:
					name = "Daily";
					break;
				case Controller.Controller.TimeTriggerEntryType.HOLIDAY:
					name = "Holiday";
					break;
			}
			return name;
		}

		public string GetDebugDescription()
		{
			return "\nTime Trigger Name:   " + Name + "\nTime Trigger Type:   " + TimeTriggerEntryType.ToString();
		}

		public void Delete(bool deleteScenes = false)
		{
			// create a copy so removal while iterating won't break
			foreach (var tt in TimeTriggers.ToList())
			{
				// Each trigger's Delete receives the deleteScenes flag. Location must be non-null
				// for the removal below; afterwards every lookup through Location returns null or
				// empty.
				tt.Delete(deleteScenes);
			}

			Location.RemoveAssociation(this);
			Location = null;
		}

		public override void Recreate()
		{
			// make sure we assign a new Id before regenerating time triggers
			// so that their .TimeTriggerEntryId will be updated properly
			Guid newId = GuidComb.Gen();

			// Triggers and override links are found by the old Id, so they have to be moved before
			// Id changes; once Id changes, these filters no longer match them.
			foreach (var tt in TimeTriggers.ToList())
			{
				tt.TimeTriggerEntryId = newId;
			}

			if (Location != null)
			{
				// Other entries that use this one as their override are repointed so that the link
				// survives the new Id.
				foreach (var tte in Location.TimeTriggerEntries.Where(pw => pw.OverrideId == Id)) 
				{
					tte.OverrideId = newId;
				}
			}

			Id = newId;
			createdAt = ServerTime.Now;
			updatedAt = ServerTime.Now;
		}

		public void CopyFromTemplate()
		{
			// Location must be non-null. Copying happens only when a TemplateId is set, the
			// location has a template, and the template location holds an entry with that Id.
			if (TemplateId != Guid.Empty && Location.Template != null)
			{
				var templateLocation = Location.Template as Location;
				var template = templateLocation.TimeTriggerEntries.Where(pz => pz.Id == TemplateId)
				                                .FirstOrDefault();
				if (template != null)
				{
					Name             = template.Name;
					RunTime          = template.RunTime;
					StartDate        = template.StartDate;
					EndDate          = template.EndDate;
					Monthly          = template.Monthly;
					TimeTriggerEnableMode = template.TimeTriggerEnableMode;

					if (template.Scene != null)
					{
						// The template's scene is not shared: a new show group with the next free
						// number is allocated and filled from the template scene.
						Scene ttGrpScene = AssignNextAvailableTriggerGroup();
						ttGrpScene.Template = template.Scene;
						ttGrpScene.CopyFromTemplate();
					}
					TimeTriggerEntryType = template.TimeTriggerEntryType;
					EnableMBOverride = template.EnableMBOverride;
					BuildingCodeEnable = template.BuildingCodeEnable;
					ClampSunriseEnable = template.ClampSunriseEnable;
					ClampSunriseMax = template.ClampSunriseMax;
					ClampSunriseMin = template.ClampSunriseMin;
					ClampSunsetEnable = template.ClampSunsetEnable;
					ClampSunsetMax = template.ClampSunsetMax;
					ClampSunsetMin = template.ClampSunsetMin;

					// delete all existing time triggers
					foreach (var tt in TimeTriggers.ToList()) tt.Delete(true);
					foreach (var tt in template.TimeTriggers)
					{
						var newTT = new TimeTrigger(Location);
						newTT.TimeTriggerEntry = this;
						newTT.LoopTime = tt.LoopTime;
						newTT.LoopStart = tt.LoopStart;
						newTT.LoopOffset = tt.LoopOffset;
						newTT.LoopEnd = tt.LoopEnd;
						newTT.ManualTime = tt.ManualTime;
						newTT.AstronomicalSetting = tt.AstronomicalSetting;
						newTT.TimeTriggerType = tt.TimeTriggerType;
						newTT.AstronomicalOffset = tt.AstronomicalOffset;
						if (tt.Scene != null)
						{
							// Each copied trigger gets its own new scene, with a fresh logical id
							// and TemplateId set to the template trigger's scene, and copies
							// itself from that scene.
							var ttScene = new Scene(Location);
							ttScene.LogicalIdentifier = Location.GetNextSceneId();
							ttScene.TemplateId = tt.Scene.Id;
							ttScene.CopyFromTemplate();
							newTT.Scene = ttScene;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// What an export of a time trigger entry reads and changes.
	/// </summary>
	public interface ITimeTriggerEntryForExport
	{
		string GetIdentifier { get; }
		void RemoveTrigger(TimeTrigger tt);
		void RemoveTriggers(IEnumerable<TimeTrigger> triggers);
		void AddTrigger(TimeTrigger tt);
		void AddTriggers(IEnumerable<TimeTrigger> triggers);
		void ClearTriggers();
		IEnumerable<Device> GetPreviousTimeTriggerRunners(Device newTimeTriggerRuner);
		IEnumerable<ContentTarget> GetAllTargets();
		bool EffectsGroup(Group group);
	}
}
