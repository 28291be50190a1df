/*
 * Represents a group of lighting outputs inside a Location, with membership stored as Grouping
 * records that the Location holds (BulkGroupings keyed by group id), each tagged with a MemberType
 * string such as "Emitter", "Dimmer" or "Group". Member, subgroup, parent and ancestor lookups are
 * all derived on each read by resolving those records against the Location's collections, so
 * almost every property needs Location to be set. Light state is held twice, as Default*
 * (serialized) and Current* (runtime) values, and the Copy* methods move it between the two across
 * the whole subtree. Lineage and device-network results can be frozen with CacheLineage and
 * CacheNetworks; they stay frozen until the matching Clear method is called, so callers must clear
 * them after changing groupings.
 */
#region Imports

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using Oblania.Data.Entities.Interfaces;
using Oblania.Data;
using Oblania.Utils;
using Newtonsoft.Json;



#endregion

namespace Oblania.Data.Entities
{
	[JsonObject(MemberSerialization.OptIn)]
	public class Group : ContentTarget, ISyncable, IDefaultSettings
	{
		/// <summary>
		/// MemberType value that marks a grouping whose member is another group, and the value
		/// GetIdentifier returns.
		/// </summary>
		public const string Identifier = "Group";

		private string displayColorString;
		private HashSet<string> descriptorSet;
		/// <summary>
		/// When true, DeviceNetworks returns cachedDeviceNetworks instead of recomputing.
		/// </summary>
		private bool cachedNetworks;
		private List<Network> cachedDeviceNetworks;
		/// <summary>
		/// One flag covers both cachedAncestors and cachedDescendants; it is set only by
		/// CacheLineage.
		/// </summary>
		private bool cachedLineage;
		private HashSet<Group> cachedAncestors;
		private HashSet<Group> cachedDescendants;
		private string foregroundColor;

		[JsonProperty("logical_address", NullValueHandling = NullValueHandling.Ignore)]
		public virtual ushort LogicalAddress { get; set; }

		[JsonProperty("intensity", NullValueHandling = NullValueHandling.Ignore)]
		public virtual double DefaultIntensity { get; set; }

		[JsonProperty("white_spectrum", NullValueHandling = NullValueHandling.Ignore)]
		public virtual double DefaultWhiteSpectrum { get; set; }

		[JsonProperty("chromaticity_x", NullValueHandling = NullValueHandling.Ignore)]
		public virtual double DefaultChromaticityX { get; set; }

		[JsonProperty("chromaticity_y", NullValueHandling = NullValueHandling.Ignore)]
		public virtual double DefaultChromaticityY { get; set; }

		[JsonProperty("display_order", NullValueHandling = NullValueHandling.Ignore)]
		public virtual int DisplayOrder { get; set; }

		[JsonIgnore]
		public string NameExpanded
		{
			get
			{
				return GetExpandedName(this);
			}
		}

        public override string ToString()
        {
            return this.NameExpanded;
        }

        /// <summary>
        /// Recurses up through ParentGroup, so a group named Kitchen under Floor 1 under Root reads
        /// "Root/Floor 1/Kitchen"; a group with no parent yields just its Name.
        /// </summary>
        private string GetExpandedName(Group group)
		{
            if (group.ParentGroup != null)
            {
                return GetExpandedName(group.ParentGroup) + "/" + group.Name;
            }
            else
			{
				return group.Name;
			}
		}

		[JsonProperty("content_attributes", NullValueHandling = NullValueHandling.Ignore)]
		public virtual LightContent DefaultLightContent { get; set; }

		[JsonProperty("content_id", NullValueHandling = NullValueHandling.Ignore)]
		public virtual Guid DefaultLightContentId
		{
			get
			{
				return DefaultLightContent == null ? Guid.Empty : DefaultLightContent.Id;
			}
		}

		[JsonIgnore]
		public virtual DimmingCurve DimmingCurve
		{
			get
			{
				// Resolved from the Location's curves by DimmingCurveId on every read; the setter
				// stores only the id, and null stores Guid.Empty.
				return Location == null ? null : this.Location.DimmingCurves.Where((DimmingCurve c) => c.Id == this.DimmingCurveId).FirstOrDefault();
			}
			set
			{
				this.DimmingCurveId = value != null ? value.Id : Guid.Empty;
			}
		}

		[JsonProperty("dimming_curve_id", NullValueHandling = NullValueHandling.Ignore)]
		public virtual Guid DimmingCurveId
		{
			
			get;
			set;
		}

		[JsonIgnore]
		public virtual IEnumerable<Emitter> LegacyEmitters
		{
			get;
			set;
		}

		[JsonIgnore]
		public virtual IEnumerable<Keypad> Keypads
		{
			get
			{
				var keypads = new HashSet<Keypad>();

				if (Location != null)
				{
					// Only groupings tagged "Keypad" are considered; ids with no entry in
					// KeypadsById are skipped, and a null Location yields an empty set.
					foreach (var grouping in Groupings.Where(h => h.MemberType == "Keypad"))
					{
						Keypad k = null;
						Location.KeypadsById.TryGetValue(grouping.MemberId, out k);
						if (k != null)
							keypads.Add(k);
					}
				}
				return keypads;
			}
		}

		[JsonIgnore]
		public virtual IEnumerable<IGroupMember> DescendantOutputMembers
		{
			get
			{
				var members = new List<IGroupMember>();

				// Each Descendant* list is already de-duplicated by Union, but the four lists are
				// concatenated without further de-duplication.
				members.AddRange(DescendantEmitters);
				members.AddRange(DescendantAnalogOutputs);
				members.AddRange(DescendantDmxOutputs);
				members.AddRange(DescendantDimmers);

				return members;
			}
		}
		
		[JsonIgnore]
		public virtual IEnumerable<Emitter> Emitters
		{
			get
			{
				var emitters = new HashSet<Emitter>();

				if (Location != null)
				{
					foreach (var grouping in Groupings.Where(h => h.MemberType == "Emitter"))
					{
						Emitter e = null;
						Location.EmittersById.TryGetValue(grouping.MemberId, out e);
						if (e != null)
							emitters.Add(e);
					}
				}
				return emitters;
			}
		}

		[JsonIgnore]
		public virtual IEnumerable<Emitter> DescendantEmitters
		{
			get
			{
				// Union drops duplicates, so an emitter grouped both here and in a subgroup
				// appears once.
				return Emitters.Union(Descendants.SelectMany(g => g.Emitters));
			}
		}

		[JsonIgnore]
		public virtual List<ContentTarget> DescendantThirdPartyOutputs
		{
			get
			{
				// Collects own and every descendant's analog, DMX and dimmer outputs, then
				// Distinct removes outputs reached through more than one group.
				var output_targets = new List<ContentTarget>();

				output_targets = output_targets.Concat(this.AnalogOutputs).ToList();
				output_targets = output_targets.Concat(this.DMXOutputs).ToList();
				output_targets = output_targets.Concat(this.Dimmers).ToList();

				foreach (var descendant in this.Descendants)
				{
					output_targets = output_targets.Concat(descendant.AnalogOutputs).ToList();
					output_targets = output_targets.Concat(descendant.DMXOutputs).ToList();
					output_targets = output_targets.Concat(descendant.Dimmers).ToList();
				}

				return output_targets.Distinct().ToList();
			}
		}
		
		[JsonIgnore]
		public virtual IEnumerable<AnalogIoConfiguration> DescendantAnalogOutputs
		{
			get
			{
				return this.AnalogOutputs.Union(this.Descendants.SelectMany(g => g.AnalogOutputs));
			}
		}

		[JsonIgnore]
		public virtual IEnumerable<AnalogIoConfiguration> AnalogOutputs
		{
			get
			{
				// Each grouping id is searched linearly in the Location's collection, and ids with
				// no match are dropped by the trailing null filter.
				return this.Groupings.Where(g => g.MemberType == "AnalogIOConfiguration").Select(g => this.Location.AnalogIoConfigurations.FirstOrDefault(a => a.Id == g.MemberId))
					.Where(a => a != null);
			}
		}

		[JsonIgnore]
		public virtual IEnumerable<DmxOutFixture> DescendantDmxOutputs
		{
			get
			{
				return this.DMXOutputs.Union(this.Descendants.SelectMany(g => g.DMXOutputs));
			}
		}

		[JsonIgnore]
		public virtual IEnumerable<DmxOutFixture> DMXOutputs
		{
			get
			{
				return this.Groupings.Where(g => g.MemberType == "DMXOutFixture").Select(g => this.Location.DmxOutFixtures.FirstOrDefault(a => a.Id == g.MemberId))
					.Where(a => a != null);
			}
		}

		[JsonIgnore]
		public virtual IEnumerable<Dimmer> DescendantDimmers
		{
			get
			{
				return this.Dimmers.Union(this.Descendants.SelectMany(g => g.Dimmers));
			}
		}

		[JsonIgnore]
		public virtual IEnumerable<Dimmer> Dimmers
		{
			get
			{
				return this.Groupings.Where(g => g.MemberType == "Dimmer").Select(g => this.Location.Dimmers.FirstOrDefault(a => a.Id == g.MemberId))
					.Where(a => a != null);
			}
		}

        [JsonIgnore]
		public virtual IEnumerable<Grouping> Groupings
		{
			get
			{
				// A group with no entry in BulkGroupings, or with no Location, has an empty
				// grouping set rather than null.
				return this.Location == null || !this.Location.BulkGroupings.ContainsKey(this.Id) ?
					new HashSet<Grouping>() : this.Location.BulkGroupings[this.Id];
			}
		}

		[JsonIgnore]
		public IEnumerable<Group> SubGroups
		{
			get
			{
				// The ids are materialized first so that the filter over Location.Groups tests
				// against a fixed list.
				var subgroupingIdList = Groupings
					.Where(g => g.MemberType == Identifier)
					.Select(g => g.MemberId)
					.ToList();

				// Newest groups come first, and ties on CreatedAt are broken by the higher
				// LogicalAddress.
				return this.Location.Groups
					.Where(g => subgroupingIdList.Contains(g.Id))
					.OrderByDescending(g => g.CreatedAt)
					.ThenByDescending(g => g.LogicalAddress);
			}
		}

		[JsonIgnore]
		public IEnumerable<Group> OrgSubGroups
		{
			get
			{
				return SubGroups.Where(h => h.GroupType != GroupType.Control);
			}
		}

		[JsonIgnore]
		public IEnumerable<Grouping> LeafGroupings
		{
			get
			{
				var leafGroupings = new HashSet<Grouping>();
				// Non-group members of this group plus, recursively, those of every subgroup, so
				// only the actual outputs remain; the HashSet removes repeats.
				leafGroupings.UnionWith(Groupings.Where(g => g.MemberType != Identifier));
				leafGroupings.UnionWith(SubGroups.SelectMany(g => g.LeafGroupings));
				return leafGroupings;
			}
		}

		public HashSet<Group> Ancestors
		{
			get
			{
				// While the cache flag is set, the cached set itself is returned, so changes a
				// caller makes to it change the cache.
				if (this.cachedLineage) return cachedAncestors;
				return new HashSet<Group>(GetAncestors());
			}
		}

		public HashSet<Group> Descendants
		{
			get
			{
				if (this.cachedLineage) return cachedDescendants;
				return new HashSet<Group>(GetDescendants());
			}
		}

		public HashSet<Group> OrgDescendants
		{
			get{return new HashSet<Group>(Descendants.Where(g => g.GroupType != GroupType.Control));}
		}

		[JsonIgnore]
		public Group ParentGroup
		{
			get
			{
				// The first grouping naming this group as a member wins; a root group has none and
				// gets null.
				var grouping = this.Location.Groupings
					.Where(g => g.MemberType == Identifier && g.MemberId == this.Id)
					.FirstOrDefault();
					
				if (grouping == null)
				{
					return null;
				}
					
				return grouping.Group;
			}
		}
		
		[JsonIgnore]
		public IEnumerable<Group> SiblingGroups
		{
			get
			{
				if (this.ParentGroup != null)
				{
					var parentId = this.ParentGroup.Id;
						
					// Other members of the same parent, excluding this group; ids that no longer
					// match a group are dropped.
					var q = this.Location.Groupings
						.Where(g => g.MemberType == Identifier && g.GroupId == parentId && g.MemberId != this.Id)
						.Select(g => this.Location.Groups.FirstOrDefault(h => h.Id == g.MemberId))
						.Where(g => g != null);
						
					return q;
				}
				
				return new HashSet<Group>();
			}
		}

		public int HierarchyLevel
		{
			get
			{
				// Counts parents up to the root: a root is 0, its child is 1, a grandchild is 2.
				if (this.ParentGroup == null)
				{
					return 0;
				}

				return this.ParentGroup.HierarchyLevel + 1;
			}
		}

		[JsonIgnore]
		public Level Level
		{
			get
			{
				return Location == null ? null : this.Location.Levels.Where(l => l.Id == this.LevelId).FirstOrDefault();
			}
			set
			{
				this.LevelId = value != null ? value.Id : Guid.Empty;
			}
		}

		[JsonProperty("level_id", NullValueHandling = NullValueHandling.Ignore)]
		public virtual Guid LevelId
		{
			
			get;
			set;
		}

		[JsonIgnore]
		public virtual IEnumerable<AnalogIoConfiguration> Configurations
		{
			get
			{
				// Analog configurations that have a group config pointing at this group id.
				return Location == null ? new HashSet<AnalogIoConfiguration>() : this.Location.AnalogIoConfigurations.Where(c => c.GroupConfigs.Select(gc => gc.GroupId).Contains(this.Id));
			}
		}

		[JsonIgnore]
		public DmxTrigger DMXTrigger
		{
			get
			{
				return this.Location == null ? null : this.Location.DmxTriggers.Where(t => t.TargetId == this.Id).FirstOrDefault();
			}
		}	

		[JsonIgnore]
		public HashSet<Guid> EmitterIds
		{
			get;
			set;
		}

		/// <summary>
		/// Setter-only, so emitter_ids is read into EmitterIds when deserializing but, having no
		/// getter, is not written back out.
		/// </summary>
		[JsonProperty("emitter_ids", NullValueHandling = NullValueHandling.Ignore)]
		private HashSet<Guid> SerializedEmitterIds
		{
			set
			{
				EmitterIds = value;
			}
		}
		
		[JsonProperty("descriptor_list", NullValueHandling = NullValueHandling.Ignore)]
		public IEnumerable<string> Descriptors
		{
			get
			{
				// Created on first read so the getter never returns null.
				if (descriptorSet == null)
					descriptorSet = new HashSet<string>();
				return descriptorSet;
			}
			set
			{
				// Replaces the whole set; every descriptor is lower-cased, and a null value leaves
				// the set empty.
				descriptorSet = new HashSet<string>();

				if (value != null)
				{
					foreach (string d in value)
					{
						descriptorSet.Add(d.ToLower());
					}
				}
			}
		}
		
		public IEnumerable<string> AncestorDescriptors
		{
			get
			{
				// Own descriptors plus every ancestor's, with duplicates merged.
				var ancestorDescriptors = new HashSet<string>(Descriptors);
				foreach (var a in Ancestors)
					ancestorDescriptors.UnionWith(a.Descriptors);
				return ancestorDescriptors;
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

		[JsonIgnore]
		public List<Network> DeviceNetworks
		{
			get
			{
				return cachedNetworks ? cachedDeviceNetworks : GetDeviceNetworks();
			}
		}

		public void AddDescriptor (string d)
		{
            if (d != null)
            {
                // Lower-cased to match how the Descriptors setter stores entries; a null argument
                // is ignored.
                this.descriptorSet.Add(d.ToLower());
            }
		}

		public void RemoveDescriptor (string d)
		{
			if (this.descriptorSet == null || d == null)
			{
				return;
			}

			// Lower-casing the argument lets "Desk" remove the stored "desk".
			this.descriptorSet.Remove(d.ToLower());
		}

		public void AddAnalogOut(AnalogIoConfiguration aout)
		{
			// The check matches on member id whatever its MemberType, so each member is added at
			// most once.
			if (Groupings.Any(g => g.MemberId == aout.Id)) { return; }

			new Grouping(this, aout);
		}

		public void RemoveAnalogOut(AnalogIoConfiguration aout)
		{
			// Matches are copied with ToArray before removal so that removing associations doesn't
			// alter the sequence being walked.
			foreach (var grp in Groupings.Where(g => g.MemberId == aout.Id).ToArray())
			{
				this.Location.RemoveAssociation<Grouping>(grp);
			}
		}

		public void AddDMXOut(DmxOutFixture dmxout)
		{
			if (Groupings.Any(g => g.MemberId == dmxout.Id)) { return; }

			new Grouping(this, dmxout);
		}

		public void RemoveDMXOut(DmxOutFixture dmxout)
		{
			foreach (var grp in Groupings.Where(g => g.MemberId == dmxout.Id).ToArray())
			{
				this.Location.RemoveAssociation<Grouping>(grp);
			}
		}

		public void AddDimmer(Dimmer dimmer)
		{
			if (Groupings.Any(g => g.MemberId == dimmer.Id)) { return; }

			new Grouping(this, dimmer);
		}

		public void RemoveDimmer(Dimmer dimmer)
		{
			foreach (var grp in Groupings.Where(g => g.MemberId == dimmer.Id).ToArray())
			{
				this.Location.RemoveAssociation<Grouping>(grp);
			}
		}

		public void RemoveEmitter(Emitter e)
		{
			foreach (var grp in Groupings.Where(g => g.MemberId == e.Id).ToArray())
			{
				this.Location.RemoveAssociation<Grouping>(grp);
			}
		}

		public void RemoveEmitters(IEnumerable<Emitter> emitters) {foreach (var emitter in emitters) {RemoveEmitter(emitter);}}

		public void AddEmitter(Emitter e)
		{
			if (Groupings.Where(g => g.MemberId == e.Id).Any()) { return; }

			new Grouping(this, e);
		}

		public void AddEmitters(IEnumerable<Emitter> emitters) {foreach (var emitter in emitters) {AddEmitter(emitter);}}

		public void ClearEmitters() {foreach (var grouping in Groupings.Where(g => g.MemberType == "Emitter")) {this.Location.RemoveAssociation<Grouping>(grouping);}}

		public void AddSubGroup(Group g)
		{
			if (Groupings.Any(gr => gr.MemberType == Identifier && gr.MemberId == g.Id)) { return; }

			new Grouping(this, g);
		}

		public void RemoveSubGroup(Group g)
		{
			foreach (var grp in Groupings.Where(gr => gr.MemberType == Identifier && gr.MemberId == g.Id).ToArray())
			{
				this.Location.RemoveAssociation<Grouping>(grp);
			}
		}

		/// <summary>
		/// Attaches a new grouping built from an existing one, unless this group already has a
		/// grouping with the same member id.
		/// </summary>
		public void copyGrouping(Grouping gr) { if (Groupings.Any(g => g.MemberId == gr.MemberId)) { return; } new Grouping(this, gr); }

		public void deleteGrouping(Grouping gr)
		{
			this.Location.RemoveAssociation<Grouping>(gr);
		}

		/// <summary>
		/// Gives the group's default content: the stored LightContent when its X/Y equal the
		/// default chromaticity exactly, otherwise a new "Manual Control" content built from the
		/// default values.
		/// </summary>
		public LightContent GetDefaultLightContent()
		{
			if (DefaultLightContent != null && DefaultLightContent.XValue == DefaultChromaticityX && DefaultLightContent.YValue == DefaultChromaticityY)
			{
				if (DefaultLightContent.ContentType != LightContent.ContentTypes.DimmingCurve)
				{
					return DefaultLightContent;
				}
				else
				{
					// This is the same object as DefaultLightContent, so setting Intensity here
					// changes the stored content as well.
					var dimmingCurveContent = DefaultLightContent;
					dimmingCurveContent.Intensity = DefaultIntensity;
					return dimmingCurveContent;
				}
			}
			else
			{
				// WhiteSpectrum is truncated by the int cast, so 4500.7 becomes 4500.
				return new LightContent{Title = "Manual Control", Intensity = DefaultIntensity, XValue = DefaultChromaticityX, YValue = DefaultChromaticityY, WhiteSpectrum = (int)DefaultWhiteSpectrum};
			}
		}

		public LightContent GetCurrentLightContent()
		{
			// Same selection as GetDefaultLightContent but on the Current* values; the fallback
			// content is also marked IsOn.
			if (CurrentLightContent != null && CurrentLightContent.XValue == CurrentChromaticityX && CurrentLightContent.YValue == CurrentChromaticityY)
			{
				if (CurrentLightContent.ContentType != LightContent.ContentTypes.DimmingCurve)
				{
					return CurrentLightContent;
				}
				else
				{
					var dimmingCurveContent = CurrentLightContent;
					dimmingCurveContent.Intensity = CurrentIntensity;
					return dimmingCurveContent;
				}			
			}		
			else
			{	
				return new LightContent{Title = "Manual Control", Intensity = CurrentIntensity, XValue = CurrentChromaticityX, YValue = CurrentChromaticityY, WhiteSpectrum = (int)CurrentWhiteSpectrum, IsOn = true};
			}
		}
		
		[JsonIgnore]
		public string ForegroundColor
		{
			get
			{
				return this.foregroundColor;
			}
			set
			{
				this.foregroundColor = value;
			}
		}		
		
		[JsonIgnore]
		public virtual string DisplayColor
		{
			get
			{
				return this.displayColorString;
			}
			set
			{
				this.SetDisplayColor(value);
			}
		}

		[JsonIgnore]
		public virtual HashSet<Lamp> Lamps
		{
			get
			{
				var lamps = new HashSet<Lamp>();
				foreach (var e in DescendantEmitters)
				{
					lamps.Add(e.Lamp);
				}
				return lamps;
			}
		}

		[JsonIgnore]
		public virtual HashSet<Lamp> ImmediateChildLamps
		{
			get
			{
				var lamps = new HashSet<Lamp>();
				foreach (var e in Emitters)
				{
					lamps.Add(e.Lamp);
				}
				return lamps;
			}
		}
		
		/// <summary>
		/// Used when deserializing; new groups default to GroupType.Emitter with an empty
		/// descriptor set.
		/// </summary>
		[JsonConstructor()]
		internal Group()
		{
			GroupType = GroupType.Emitter;
			descriptorSet = new HashSet<string>();
		}

		/// <summary>
		/// Registers the new group with the given Location immediately.
		/// </summary>
		public Group(Location location)
		{
			GroupType = GroupType.Emitter;
			location.AddAssociation<Group>(this);
			descriptorSet = new HashSet<string>();
		}

		/// <summary>
		/// Sets neither GroupType nor Location, and keeps descriptors as given, without the
		/// lower-casing the Descriptors setter applies.
		/// </summary>
		public Group(string name, string[] descriptors)
		{
			this.descriptorSet = new HashSet<string>(descriptors);
			this.Name = name;
		}

		public override string GetIdentifier
		{
			get { return Identifier; }
		}

		public bool CanBeDeleted()
		{
			// Deletable only when it is not the Location's root group and no output remains
			// anywhere beneath it.
			return this != this.Location.RootGroup && !DescendantEmitters.Any() && !DescendantThirdPartyOutputs.Any();
		}

		public bool AvailableForDMX(Satellite s)
		{
			// Checks are applied in order: a DMX trigger decides first, then satellite wireless
			// membership, then other wireless DMX on the group's networks.
			var dmxTriggersInHierarchy = new HashSet<DmxTrigger>();
			// A trigger on this group alone decides; only without one are triggers of all
			// ancestors and descendants gathered.
			var localTrigger = DMXTrigger;
			if (localTrigger != null)
			{
				dmxTriggersInHierarchy.Add(localTrigger);
			}	
			else
			{
				dmxTriggersInHierarchy.UnionWith(this.Ancestors.Where(g => g.DMXTrigger != null).Select(g => g.DMXTrigger));
				dmxTriggersInHierarchy.UnionWith(this.Descendants.Where(g => g.DMXTrigger != null).Select(g => g.DMXTrigger));
			}	
			
			// The first trigger whose satellite is provisioned settles the answer: available only
			// if that satellite is s.
			foreach (var dmxTrigger in dmxTriggersInHierarchy)
			{
				if (dmxTrigger != null && dmxTrigger.Satellite.IsProvisioned)
				{
					return dmxTrigger.Satellite == s;
				}
			}
			
			// This is also true when the group has no descendant emitters, because the helper
			// returns true on an empty set.
			if (IsMemberOfSatelliteWirelessNetwork(s))
			{
				return true;
			}
			
			var networks = DeviceNetworks;
			foreach (var n in networks)
			{
				if (n.HasWirelessDMXNotFromSatellite(s))
				{
					return false;
				}
			}
			
			return true;
		}
		
		/// <summary>
		/// True as soon as any descendant emitter's lamp sits on the given satellite.
		/// </summary>
		private bool IsMemberOfSatelliteDetachedGroup(Satellite satellite)
		{
			foreach (var emitter in DescendantEmitters)
			{
				if (emitter.Lamp.Satellite != null && emitter.Lamp.Satellite == satellite)
				{
					return true;
				}
			}

			return false;
		}

		private bool IsMemberOfSatelliteWirelessNetwork(Satellite satellite)
		{
			foreach (Emitter e in this.DescendantEmitters)
			{
				// Either no satellites are attached at all or there is at least one present that doesn't exist in the hierarchy
				if (e.Lamp.Satellite == null || e.Lamp.Satellite != satellite)
				{
					return false;
				}
			}

			// Reached only when every descendant emitter's lamp is on the given satellite, or when
			// there are no emitters at all.
			return true;
		}
	
		public void PrepareForDefaultStatePublish()
		{
			// Commits current state to defaults for this group and its subgroups before pushing
			// this group's current values down.
			CopyCurrentContentToDefaultContent();

			foreach (var e in DescendantEmitters)
			{
				// Emitters lose their dimming curve unless the group's current content is a
				// dimming-curve type.
				if (GetCurrentLightContent().ContentType != LightContent.ContentTypes.DimmingCurve)
				{
					e.DimmingCurve = null;
				}
				
				e.CurrentChromaticityX = CurrentChromaticityX;
				e.CurrentChromaticityY = CurrentChromaticityY;
				e.CurrentIntensity = CurrentIntensity;
				e.CurrentLightContent = CurrentLightContent;
				e.CurrentWhiteSpectrum = CurrentWhiteSpectrum;

				// Each emitter then commits the values it just received as its own defaults.
				e.CopyCurrentContentToDefaultContent();
			}
		}

		public System.Windows.Media.Color DisplayColorToColor()
		{
			return ColorFromColorString(DisplayColor);
		}

		public System.Windows.Media.Color ForegroundToColor()
		{
			return ColorFromColorString(ForegroundColor);
		}
		
		public void SetDisplayColor(string displayColor)
		{
			// Unchanged strings return early, so the foreground colour isn't recomputed.
			if (this.displayColorString == displayColor)
				return;
				
			this.displayColorString = displayColor;
			var col = ColorFromColorString(displayColorString);
			SetForegroundColorFromDisplayColor(col);
		}
		
		public void SetDisplayColor(System.Windows.Media.Color color)
		{
			// ColorStringFromColor keeps only R, G and B, so alpha is dropped from the stored
			// string.
			displayColorString = ColorStringFromColor(color);
			SetForegroundColorFromDisplayColor(color);
		}

		public void SetForegroundColorFromDisplayColor(System.Windows.Media.Color color)
		{
			// Weighted perceived brightness on a 0–255 scale; pure red (255,0,0) gives sqrt(65025
			// × 0.241) ≈ 125, below 130, so it gets the light foreground, while white gives 255
			// and gets the dark one.
			int brightness = (int)Math.Sqrt(
				(color.R * color.R * .241) + (color.G * color.G * .691) + (color.B * color.B * .068));
			ForegroundColor = brightness < 130 ? "#FFF9F9F9" : "#FF4F4F4F";
		}
		
		public void CopyDefaultContentToCurrentContent()
		{
			// Descendants may be the cached set, so the copy into a list keeps Add(this) from
			// changing the cache.
			var groupsAffected = Descendants.ToList();
			groupsAffected.Add(this);

			foreach (var gr in groupsAffected)
			{
				gr.CurrentLightContent = gr.DefaultLightContent;
				gr.CurrentChromaticityX = gr.DefaultChromaticityX;
				gr.CurrentChromaticityY = gr.DefaultChromaticityY;
				gr.CurrentIntensity = gr.DefaultIntensity;
				gr.CurrentWhiteSpectrum = gr.DefaultWhiteSpectrum;
			}
		}

		public void CopyCurrentContentToDefaultContent()
		{
			var groupsAffected = Descendants.ToList();
			groupsAffected.Add(this);

			foreach (var gr in groupsAffected)
			{
				gr.DefaultLightContent = gr.CurrentLightContent;
				gr.DefaultChromaticityX = gr.CurrentChromaticityX;
				gr.DefaultChromaticityY = gr.CurrentChromaticityY;
				gr.DefaultIntensity = gr.CurrentIntensity;
				gr.DefaultWhiteSpectrum = gr.CurrentWhiteSpectrum;
				
				// Dimming-curve content with no curve set gets one resolved from the Location.
				if (gr.CurrentLightContent != null && gr.CurrentLightContent.ContentType == LightContent.ContentTypes.DimmingCurve && gr.DimmingCurve == null)
				{
					gr.DimmingCurve = this.Location.GetDimmingCurve(gr.CurrentLightContent);
				}
			}
		}

		/// <summary>
		/// Gives the group a new comb id and rewrites every reference to the old id: groupings
		/// where it is owner or member, analog group configs, master groups, scene states and DMX
		/// triggers.
		/// </summary>
		public override void Recreate()
		{
			var id = GuidComb.Gen();

			foreach (var group in this.Location.Groupings.Where(g => g.GroupId == this.Id))
			{
				group.GroupId = id;
			}
			foreach (var member in this.Location.Groupings.Where(g => g.MemberId == this.Id))
			{
				member.MemberId = id;
			}
			// These lookups compare against this.Id, so Id must be replaced only after all of them
			// have run.
			foreach (var sconfig in this.Configurations.ToList())
			{
				sconfig.RecreateGroupConfig(this.Id, id);	
			}
			foreach (var subGroup in this.MasterGroups.ToList())
			{
				subGroup.GroupIds.Remove(this.Id);
				subGroup.GroupIds.Add(id);
			}
			foreach (var state in this.SceneStates.ToList())
			{
				state.TargetId = id;
			}
			foreach (var dmxTrigger in this.DmxTriggers.ToList())
			{
				dmxTrigger.TargetId = id;
			}
			
			this.Id = id;
			this.createdAt = ServerTime.Now;
			this.updatedAt = ServerTime.Now;
		}

		public void CopyFromTemplate()
		{
			// Only applies when the Location's template is itself a Location holding a group whose
			// id equals TemplateId.
			var l = this.Location.Template as Location;
			if (l != null)
			{
				var tg = l.Groups.FirstOrDefault(g => g.Id == TemplateId);
				if (tg != null)
				{
					Name = tg.Name;
					// Goes through the Descriptors setter, so entries are copied into a new
					// lower-cased set, not shared with the template group.
					Descriptors = tg.Descriptors;
				}
			}
		}

		public override void Delete()
		{
			// Groupings are snapshotted before each is deleted; the empty BulkGroupings entry is
			// then dropped before the base delete runs.
			foreach (var gp in Groupings.ToArray())
				gp.Delete();

			this.Location.BulkGroupings.Remove(Id);
			base.Delete();
		}

		List<Network> GetDeviceNetworks()
		{
			// A set so that many outputs on one network contribute it only once.
			ISet<Network> networks = new HashSet<Network>();

			foreach (Emitter e in DescendantEmitters)
			{
				// Emitters reach their network through the lamp's parent ZigBee device; analog and
				// DMX outputs through their satellite; dimmers through their device.
				networks.Add(e.Lamp.ParentZigBeeDevice.Network);
			}

			var targets = DescendantThirdPartyOutputs;
			foreach (AnalogIoConfiguration analogIoConfiguration in targets.OfType<AnalogIoConfiguration>())
			{
				networks.Add(analogIoConfiguration.Satellite.Network);
			}
			foreach (DmxOutFixture dmxOutFixture in targets.OfType<DmxOutFixture>())
			{
				networks.Add(dmxOutFixture.Satellite.Network);
			}
			foreach (Dimmer dimmer in targets.OfType<Dimmer>())
			{
				networks.Add(dimmer.Device.Network);
			}
				
			return networks.ToList();
		}
		
		IEnumerable<Group> GetAncestors()
		{
			// Parents are groups holding a "Group" grouping for this id; their Ancestors are
			// unioned in recursively, and evaluation is deferred until the caller enumerates the
			// result.
			var parents = this.Location.Groupings
					.Where(g => g.MemberType == Identifier && g.MemberId == this.Id)
					.Select(g => g.Group);
					
			IEnumerable<Group> ancestors = parents;
					
			foreach (Group p in parents)
			{
				ancestors = ancestors.Union(p.Ancestors);
			}
			
			return ancestors;
		}

		IEnumerable<Group> GetDescendants()
		{
			// Recursion descends through SubGroups and each child's Descendants, which uses that
			// child's cache if it is set.
			var children = this.SubGroups;
				
			IEnumerable<Group> descendants = children;
			
			foreach (Group c in children)
			{
				descendants = descendants.Union(c.Descendants);
			}
			
			return descendants;
		}	
		
		public void CacheLineage()
		{
			// Both sets are computed from live groupings before the flag is set, so this call
			// itself never reads its own stale cache.
			this.cachedAncestors = new HashSet<Group>(this.GetAncestors());
			this.cachedDescendants = new HashSet<Group>(this.GetDescendants());
			this.cachedLineage = true;
		}

		public void ClearLineageCache()
		{
			this.cachedLineage = false;
		}

		public void CacheNetworks()
		{
			cachedDeviceNetworks = GetDeviceNetworks();
			cachedNetworks = true;
		}

		public void ClearNetworksCache()
		{
			this.cachedNetworks = false;
		}

		public static string ColorStringFromColor(System.Windows.Media.Color color)
		{
			// Writes two uppercase hex digits per channel: R=255, G=128, B=0 gives "#FF8000".
			return "#" + color.R.ToString("X2") + color.G.ToString("X2") + color.B.ToString("X2");
		}

		public static System.Windows.Media.Color ColorFromColorString(string displayColor)
		{
			// When the converter yields null, Transparent is returned instead of a cast failure.
			var col = (System.Windows.Media.Color?)(System.Windows.Media.ColorConverter.ConvertFromString(displayColor));
			if (col == null)
			{
				return System.Windows.Media.Colors.Transparent;
			}
			else
			{
				return (System.Windows.Media.Color)col;
			}
		}
	}
}
