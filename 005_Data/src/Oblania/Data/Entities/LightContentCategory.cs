/*
 * Models a titled, ordered category of lighting content items that syncs to JSON. Only members
 * marked JsonProperty are serialized, and the contents travel under the key "contents_attributes"
 * instead of the property name.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel;

namespace Oblania.Data.Entities
{
    [JsonObject(MemberSerialization.OptIn)]
    public class LightContentCategory : UpdatableItem, ISyncable
    {
        private IList<LightContent> _lightContents;
        private string _title;
        private int _displayOrder;
        private IList<LightContent> _lightContent;
        private string _description;
        private bool _public = false;

        [JsonProperty("title")]
        public virtual string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        [JsonProperty("display_order", NullValueHandling = NullValueHandling.Ignore)]
        public virtual int DisplayOrder
        {
            get { return _displayOrder; }
            set { _displayOrder = value; }
        }

        [JsonProperty("contents_attributes")]
        public virtual IList<LightContent> LightContent
        {
            get { return _lightContent; }
            set { _lightContent = value; }
        }

        [JsonProperty("description", NullValueHandling = NullValueHandling.Ignore)]
        public virtual string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        [JsonProperty("is_public")]
        public virtual bool IsPublic
        {
            get { return _public; }
            set { _public = value; }
        }

        public LightContentCategory() 
        {
            // Starting with an empty list lets callers add contents without a null check, though a
            // JSON payload can still replace the list.
            LightContent = new List<LightContent>();
        }

        public override string ToString()
        {
            // A missing title shows as a fixed placeholder, so ToString never returns null.
            return Title ?? "No title was specified";
        }
    }
}
