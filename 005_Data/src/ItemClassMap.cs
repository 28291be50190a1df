using System;
using FluentNHibernate.Mapping;

/// <summary>
/// Emitter maps onto PRODSRC_CONSUMER_RECIPIENT, the same table name used as the group join table,
/// so column changes here and there must stay compatible.
/// </summary>
public class ItemClassMap :  ClassMap<Emitter>  
{
	/// <summary>
	/// ID is assigned, never generated: callers must set a unique ID before saving or the insert
	/// fails or collides. TYPE and UNIQUEID are required; a null in either is rejected by the
	/// database.
	/// </summary>
	public ItemClassMap()   
{
// Table name
	Table(@"PRODSRC_CONSUMER_RECIPIENT");

	// Do not lazy load
	Not.LazyLoad();


			// Id Property ID
			Id(x => x.ID).GeneratedBy.Assigned();


			// Property EMAIL
			Map(x => x.EMAIL).Column(@"EMAIL").Nullable().Length(254);

			// Property FIRSTNAME
			Map(x => x.FIRSTNAME).Column(@"FIRSTNAME").Nullable().Length(15);

			// Property LASTNAME
			Map(x => x.LASTNAME).Column(@"LASTNAME").Nullable().Length(15);

			// Property TYPE
			Map(x => x.TYPE).Column(@"TYPE").Not.Nullable();

			// Property UNIQUEID
			Map(x => x.UNIQUEID).Column(@"UNIQUEID").Not.Nullable();

			// Property DATETIMECREATED
			Map(x => x.DATETIMECREATED).Column(@"DATETIMECREATED").Nullable().Length(40);

			// Property DATETIMEMODIFIED
			Map(x => x.DATETIMEMODIFIED).Column(@"DATETIMEMODIFIED").Nullable().Length(40);

			// Property CREATEDBY
			Map(x => x.CREATEDBY).Column(@"CREATEDBY").Nullable().Length(6);

			// Property MODIFIEDBY
			Map(x => x.MODIFIEDBY).Column(@"MODIFIEDBY").Nullable().Length(6);

			// many-to-one SCRMAIL
		References<DimmingCurve2>(x => x.SCRMAIL).Column(@"SCRMAIL").Nullable().Not.LazyLoad().Cascade.SaveUpdate();

			// many-to-one TEMPLATE
		References<LightSetting>(x => x.TEMPLATE).Column(@"TEMPLATE").Nullable().Not.LazyLoad().Cascade.Merge();

			// many-to-one CONTACT
		References<LampDevice>(x => x.CONTACT).Column(@"CONTACT").Nullable().Cascade.None();
		
}
}
