/*
 * Base for items that may point to another item as their template. Setting Template keeps
 * TemplateId in step, and setting null stores Guid.Empty. Only TemplateId is serialized, so after
 * loading, Template stays null until it is assigned again.
 */
using System;
using Newtonsoft.Json;

namespace Oblania.Data
{
    public abstract class TemplatedItem : UpdatableItem
    {
        protected TemplatedItem()
            : base()
        {
        }

        [JsonIgnore]
        public TemplatedItem Template
        {
            get { return _Template; }
            set
            {
                _Template = value;
                TemplateId = _Template != null ? _Template.Id : System.Guid.Empty;
            }
        }
        private TemplatedItem _Template;

        [JsonProperty("template_id")]
        public virtual Guid TemplateId { get; set; }
    }
}
