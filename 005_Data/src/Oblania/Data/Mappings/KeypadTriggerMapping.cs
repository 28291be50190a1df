using System;
using Oblania.Data.Entities;

namespace Oblania.Data.Mappings
{
    /// <summary>
    /// Provide the mappings between our Persistent Entities and the underlying Database Storage Layer
    /// </summary>
    public class KeypadTriggerMapping : FluentNHibernate.Mapping.SubclassMap<KeypadTrigger>
    {
        /// <summary>
        /// This is a joined subclass, so a KeypadTrigger row exists in "keypad_triggers" alongside
        /// its base row.
        /// </summary>
        public KeypadTriggerMapping()
        {
            Table("keypad_triggers");
            //Set to Non-Lazy loading, so parent objects won't need to re-query the DB.
            Not.LazyLoad();

            // ContentType is required. If it is an enum, EnumConvention stores it by its enum
            // type.
            Map(x => x.ContentType).Column("trigger_content_type").Length(4).Default("0").Not.Nullable();
            Map(x => x.TimeTriggerGroupNumber).Column("timetrigger_group_number").Nullable();

            // Using References() as suggested for Many-to-One mappings in the documentation
            // http://fluentnhibernate.org/documentation/Mappings#_Toc275248422
            References(x => x.Scene).Column("scene_id").Nullable().Cascade.None();
        }
    }
}
