/*
 * Maps PropagatorInfo to its own eagerly loaded table. It stores length-limited Version, Model and
 * Serial columns, required Created and Modified columns, and an optional project reference, with
 * every name looked up in StringTable.
 */
using System;
using FluentNHibernate;
using FluentNHibernate.Mapping;
using NHibernate;
using NHibernate.Transform;
using NHibernate.Driver;

using Oblania.Utils;
using Oblania.Types;
using Oblania.Controller;



public class LabeledEntityMap:ClassMap<PropagatorInfo>
{
public LabeledEntityMap()
    {
		Table(StringTable.Get(14468));
		Not.LazyLoad();
		// Assigned means NHibernate never generates the key, so the caller must set Id before
		// saving.
		Id(x => x.Id).GeneratedBy.Assigned();
		Map(x => x.Version).Column(StringTable.Get(14509)).Length(10);
		Map(x => x.Model).Column(StringTable.Get(14424)).Length(50);
		Map(x => x.Serial).Column(StringTable.Get(14411)).Length(50);
		Map(x => x.Created).Column(StringTable.Get(8324)).Not.Nullable();
		Map(x => x.Modified).Column(StringTable.Get(8371)).Not.Nullable();
		// Cascade.None means the project must be persisted on its own; a null project is allowed.
		References(x => x.Project).Column(StringTable.Get(14462)).Nullable().Cascade.None();
    }
}
