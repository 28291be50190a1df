using System;
using FluentNHibernate.Mapping;

/// <summary>
/// Subclass stored in USREMAIL. FORMAT, TYPE and EMAIL are required; EMAIL links to an existing
/// SatelliteDevice without cascade, TARGET is optional and merged.
/// </summary>
public class SpecialItemSubclassMap :  SubclassMap<DmxTrigger>  
{
	public SpecialItemSubclassMap()   
{
// Table name
	Table(@"USREMAIL");

	// Do not lazy load
	Not.LazyLoad();


			// Property FORMAT
			Map(x => x.FORMAT).Column(@"FORMAT").Not.Nullable().Length(8);

			// Property TYPE
			Map(x => x.TYPE).Column(@"TYPE").Not.Nullable();

			// many-to-one EMAIL
		References<SatelliteDevice>(x => x.EMAIL).Column(@"EMAIL").Not.Nullable().Cascade.None();

			// many-to-one TARGET
		References<ContentTarget>(x => x.TARGET).Column(@"ULCIQESSQS").Nullable().Cascade.Merge();
		
}
}
