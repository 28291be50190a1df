using FluentNHibernate.Mapping;
using Oblania.Data.Entities;

namespace Oblania.Data.Mappings
{
    public class AnalogIOTriggerMapping : SubclassMap<AnalogIoTrigger>
    {
        public AnalogIOTriggerMapping()
        {
            Table("AnalogIOTrigger");

            // Loads AnalogIoTrigger rows directly instead of through lazy proxies.
            Not.LazyLoad();

            Map(x => x.Name).Column("name").Nullable();

            // Default("0") applies only to the column default in the database schema.
            Map(x => x.TriggerNumber).Column("trigger_number").Not.Nullable().Default("0");

            // Scene saves cascade from the trigger; deleting it leaves the scene, which other
            // triggers may share. Configuration does not cascade and must be persisted on its own.
            References(x => x.Scene).Column("scene_id").Nullable().Cascade.SaveUpdate();
            References(x => x.Configuration).Column("analogioconfiguration_id").Cascade.None();
        }
    }
}
