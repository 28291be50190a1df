/*
 * Maps User onto the users table, loaded eagerly, with NHibernate's increment generator, which
 * computes the next id in-process as one more than the highest existing id. It stores the last
 * sync time, access and refresh tokens with their expiry, name, email, a claimed flag that
 * defaults to 0, and the current app version.
 */
using System;
using FluentNHibernate.Mapping;
using Oblania.Data.Entities;

namespace Oblania.Data.Mappings
{
    public class UserMapping : ClassMap<User>
    {
        public UserMapping()
        {
            Table("users");
            Not.LazyLoad();
            Id(x => x.Id).Column("id").GeneratedBy.Increment();
            Map(x => x.LastSync).Column("last_sync");
            Map(x => x.AccessToken).Column("access_token").Nullable().Length(100);
            Map(x => x.RefreshToken).Column("refresh_token").Nullable().Length(100);
            Map(x => x.TokenExpiration).Column("token_expiration");
            Map(x => x.Name).Column("name").Nullable();
            Map(x => x.Email).Column("email").Nullable();
            Map(x=>x.IsClaimed).Column("is_claimed").Default("0");
            Map(x => x.CurrentWindowsAppVersion).Column("current_version").Nullable().Length(100);
        }
    }
}
