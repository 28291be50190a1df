/*
 * Maps Network onto the networks table with FluentNHibernate, with ids assigned in code rather
 * than generated by the database. The created and updated times, channel and status are required,
 * and the schema gives status a default of 0. The network key column goes through the
 * EncryptedString custom type, so the column holds that type's stored form. Location is a nullable
 * many-to-one reference that cascades no operations.
 */
using System;
using FluentNHibernate.Mapping;
using Oblania.Data.Entities;

namespace Oblania.Data.Mappings
{
    public class NetworkMapping : ClassMap<Network>
    {
        public NetworkMapping()
        {
            Table("networks");
            this.Id(x => x.Id).Column("id").GeneratedBy.Assigned();
            this.Map(x => x.CreatedAt).Column("created_at").Not.Nullable();
            this.Map(x => x.UpdatedAt).Column("updated_at").Not.Nullable();
            this.Map(x => x.Channel).Column("channel").Not.Nullable().Length(8);
            this.Map(x => x.PanId).Column("pan_identifier").Nullable().Length(20);
            this.Map(x => x.NetworkKey).Column("network_key").CustomType<EncryptedString>().Nullable().Length(65);
            this.Map(x => x.Name).Column("nickname").Nullable().Length(100);
            this.Map(x => x.TrustCenter).Column("trust_center").Nullable().Length(65);
            this.Map(x => x.ExtendedPanId).Column("extended_pan_id").Nullable().Length(65);
            this.Map(x => x.Status).Column("status").Not.Nullable().Default("0");
            this.References(x=>x.Location).Column("location_id").Nullable().Cascade.None();
        }
    }
}
