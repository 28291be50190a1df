/*
 * Maps AnalogOutputValue to the analog_output_values table and loads it eagerly. The timestamps
 * are required, and each output setting is a required column with a default of 0.
 */
using System;
using FluentNHibernate.Mapping;


namespace Oblania.Data.Mappings
{
    public class AnalogOutputValuesMapping : ClassMap<Entities.AnalogOutputValue>
    {
        public AnalogOutputValuesMapping()
        {
			Table("analog_output_values");
			Not.LazyLoad();

			// The Id is assigned, not generated, so the caller must set it before saving.
			Id(x => x.Id).Column("Id").GeneratedBy.Assigned();
			Map(x => x.CreatedAt).Column("created_at").Not.Nullable();
            Map(x => x.UpdatedAt).Column("updated_at").Not.Nullable();
            Map(x => x.AIOHardwareConfiguration).Column("aio_hardware_configuration").Not.Nullable().Default("0");
            Map(x => x.OutputVoltagePercent).Column("output_voltage_percent").Not.Nullable().Default("0");
            Map(x => x.ContactClosureState).Column("contact_closure_state").Not.Nullable().Default("0");
            Map(x => x.FadeTimeSeconds).Column("fade_time_seconds").Not.Nullable().Default("0");
        }
    }
}
