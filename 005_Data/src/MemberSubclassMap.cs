using System;
using FluentNHibernate.Mapping;

/// <summary>
/// Subclass of whatever root LightingGroup's base maps, stored in its own table PRODSRC_CONSUMERS.
/// Cascade differs per reference: SCRMAIL cascades saves and updates, TEMPLATE only merge,
/// SCHEDULEDESC none, so saving a group can write DimmingCurve2 rows.
/// </summary>
public class MemberSubclassMap :  SubclassMap<LightingGroup>  
{
	/// <summary>
	/// Emitter membership goes through PRODSRC_CONSUMER_RECIPIENT with cascade none, so emitters
	/// must already be persisted before a group referencing them is flushed.
	/// </summary>
	public MemberSubclassMap()   
{
// Table name
	Table(@"PRODSRC_CONSUMERS");

	// Do not lazy load
	Not.LazyLoad();


			// Property WORKSTATIONFROMSYSTEM
			Map(x => x.WORKSTATIONFROMSYSTEM).Column(@"WORKSTATIONFROMSYSTEM").Nullable().Length(20);

			// Property WORKSTATIONTORESPONSE
			Map(x => x.WORKSTATIONTORESPONSE).Column(@"WORKSTATIONTORESPONSE").Nullable().Length(10);

			// Property PRIORITY
			Map(x => x.PRIORITY).Column(@"PRIORITY").Nullable().Length(5);

			// Property CREATEDBY
			Map(x => x.CREATEDBY).Column(@"CREATEDBY").Nullable().Length(6);

			// Property DATETIMECREATED
			Map(x => x.DATETIMECREATED).Column(@"DATETIMECREATED").Nullable().Length(40);

			// Property DATETIMEMODIFIED
			Map(x => x.DATETIMEMODIFIED).Column(@"DATETIMEMODIFIED").Nullable().Length(40);

			// Property MODIFIEDBY
			Map(x => x.MODIFIEDBY).Column(@"MODIFIEDBY").Nullable().Length(6);

			// many-to-one SCRMAIL
		References<DimmingCurve2>(x => x.SCRMAIL).Column(@"SCRMAIL").Nullable().Not.LazyLoad().Cascade.SaveUpdate();

			// many-to-one TEMPLATE
		References<LightSetting>(x => x.TEMPLATE).Column(@"TEMPLATE").Nullable().Not.LazyLoad().Cascade.Merge();

			// many-to-one SCHEDULEDESC
		References<LevelRecord>(x => x.SCHEDULEDESC).Column(@"SCHEDULEDESC").Nullable().Cascade.None();

			// many-to-many PRODSRC_CONSUMER_RECIPIENT
			HasManyToMany<Emitter>(x => x.PRODSRC_CONSUMER_RECIPIENT)
				.Table(@"PRODSRC_CONSUMER_RECIPIENT")
				.Not.LazyLoad()
				.ParentKeyColumn(@"PRODSRC_CONSUMER_JOB_ID") // Name of the column for the PK in the join table
				.ChildKeyColumn(@"RECIPIENT_JOB_ID") // Name of the column for the FK in the join table
					.Cascade.None()
			;
	}
}
