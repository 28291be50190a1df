using System;
using System.Linq;
using Oblania.Data.Entities;

namespace Oblania.Data.Mappings
{
    /// <summary>
    /// Provide the mappings between our Persistent Entities and the underlying Database Storage Layer
    /// </summary>
    public class KeypadButtonMapping : FluentNHibernate.Mapping.ClassMap<KeypadButton>
    {
        /// <summary>
        /// LegacyTrigger is cascaded with All, so saving or deleting a button also saves or deletes
        /// its trigger. Keypad is not cascaded.
        /// </summary>
        public KeypadButtonMapping()
        {
            Table("keypad_buttons");
            //Set to Non-Lazy loading, so parent objects won't need to re-query the DB.
            Not.LazyLoad();

            // Set the Table Column Name and Generation Strategy
            Id(x => x.Id).Column("Id").GeneratedBy.Assigned();

            Map(x => x.CreatedAt).Column("created_at").Not.Nullable();
            Map(x => x.UpdatedAt).Column("updated_at").Not.Nullable();
            Map(x => x.ButtonType).Column("button_type").Not.Nullable().Length(4);
            Map(x => x.Name).Column("name").Nullable().Length(100);
            Map(x => x.BtnNum).Column("btn_num").Not.Nullable().Length(4);
            Map(x => x.BtnId).Column("btn_id").Nullable().Length(32);
            // Brightness defaults to 100 and Editable to 1 only in the generated schema. The
            // entity's own values are what get inserted.
            Map(x => x.Brightness).Column("brightness").Default("100").Not.Nullable();
            Map(x => x.Editable).Column("editable").Default("1").Not.Nullable();

            // Using References() as suggested for Many-to-One mappings in the documentation
            // http://fluentnhibernate.org/documentation/Mappings#_Toc275248422
            References(x => x.LegacyTrigger).Column("keypadtrigger_id").Not.LazyLoad().Cascade.All();
            // keypad_id is presumably the column that the Keypad-side one-to-many HasMany also
            // uses, so the button row holds the link.
            References(x => x.Keypad).Column("keypad_id").Nullable().Cascade.None();

        }
    }
}
