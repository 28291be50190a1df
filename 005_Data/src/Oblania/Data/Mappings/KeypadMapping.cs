using System;
using System.Linq;
using Oblania.Data.Entities;

namespace Oblania.Data.Mappings
{
    /// <summary>
    /// Provide the mappings between our Persistent Entities and the underlying Database Storage Layer
    /// </summary>
    public class KeypadMapping : FluentNHibernate.Mapping.SubclassMap<Keypad>
    {
        /// <summary>
        /// As a SubclassMap, Keypad shares the Id of its base class mapping and stores its own
        /// columns in a joined "keypads" table.
        /// </summary>
        public KeypadMapping()
        {
            Table("keypads");
            //Set to Non-Lazy loading, so parent objects won't need to re-query the DB.
            Not.LazyLoad();

            // Set the Table Column Name and Generation Strategy
            Map(x => x.FaceplateType).Column("keypad_type").Not.Nullable().Length(4);
            Map(x => x.ImxVersion).Column("imx_version").Nullable().Length(23);
            Map(x => x.ControllerHwVersion).Column("controller_hw_version").Nullable().Length(15);
            // These flags default to 0 or 1 in the generated schema only. Each one must be
            // non-null on the entity before it is saved.
            Map(x => x.UseTriggerBrightness).Column("use_trigger_brightness").Default("0").Not.Nullable();
            Map(x => x.AllowPowerdown).Column("allow_powerdown").Default("1").Not.Nullable();
            Map(x => x.AllowLock).Column("allow_lock").Default("0").Not.Nullable();
            Map(x => x.AllPower).Column("all_power").Default("0").Not.Nullable();
            Map(x => x.LinkState).Column("link_state").Nullable();
            // PrimaryKeypadId is a raw id, not a reference, so nothing here checks that it points
            // at an existing keypad.
            Map(x => x.PrimaryKeypadId).Column("primary_keypad_id").Nullable();

            // One-to-Many mapping (add KeypadButton Entity)
            HasMany(x => x.LegacyButtons).Not.LazyLoad().Cascade.All();

            // Using References() as suggested for Many-to-One mappings in the documentation
            // http://fluentnhibernate.org/documentation/Mappings#_Toc275248422
            References(x => x.MasterGroup).Column("mastergroup_id").Nullable().Cascade.SaveUpdate();
        }
    }
}
