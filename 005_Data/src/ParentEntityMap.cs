/*
 * Maps AnalogIOTrigger as a subclass with its own table and eager loading. It stores an optional
 * name, a required value with a database default, and two many-to-one links whose cascade rules
 * differ: the scene is cascaded on save and the output device is not.
 */
using System;
using System.Linq;
using FluentNHibernate;
using FluentNHibernate.Mapping;
using NHibernate;
using NHibernate.Transform;
using NHibernate.Driver;


using Oblania.Utils;
using Oblania.Types;
using Oblania.Controller;



public class ParentEntityMap:SubclassMap<AnalogIOTrigger>
{
public ParentEntityMap()
    {
		Table(StringTable.Get(12661));
		Not.LazyLoad();
		Map(x => x.Name).Column(StringTable.Get(15176)).Nullable();
		// The default comes from the same StringTable entry that the other maps use for numeric
		// defaults.
		Map(x => x.Value).Column(StringTable.Get(15181)).Not.Nullable().Default(StringTable.Get(9621));
		// Cascade.SaveUpdate means saving this trigger also saves its scene; deleting it leaves the scene.
		References(x => x.Scene).Column(StringTable.Get(15228)).Nullable().Cascade.SaveUpdate();
		// Cascade.None means the output device must already be saved, and saving the trigger
		// writes only its key.
		References(x => x.OutputDevice).Column(StringTable.Get(15221)).Cascade.None();
    }
}
