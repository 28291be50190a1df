/*
 * Base entity with a Guid identity and creation and update times. Equals and GetHashCode use only
 * Id, so two objects with the same Id are equal whatever their other fields hold. Because of that,
 * changing Id, for example through Recreate, while an item sits in a hash set or dictionary makes
 * the stored entry unreachable. Recreate gives the item a new Id and resets both timestamps.
 */
using System;
using Newtonsoft.Json;
using System.Runtime.CompilerServices;

namespace Oblania.Data
{
    public class UpdatableItem : ISyncable, IEquatable<UpdatableItem>, IIDable
    {
        public UpdatableItem()
        {
            Id = GuidComb.Gen();
        }

        [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
        public virtual Guid Id { get; set; }
        [JsonIgnore]
        public virtual string IdString { get { return Id.ToString(); } }

        [JsonProperty("created_at")]
        public virtual DateTime CreatedAt 
        { 
            // The getter rebuilds the value without sub-second parts but keeps its Kind, so
            // 12:00:05.789 reads as 12:00:05. UpdatedAt does the same.
            get { return new DateTime(createdAt.Year, createdAt.Month, createdAt.Day, createdAt.Hour, createdAt.Minute, createdAt.Second, createdAt.Kind); }
            set { createdAt = value; }
        }

        [JsonProperty("updated_at")]
        public virtual DateTime UpdatedAt 
        { 
            get { return new DateTime(updatedAt.Year, updatedAt.Month, updatedAt.Day, updatedAt.Hour, updatedAt.Minute, updatedAt.Second, updatedAt.Kind); }
            set { updatedAt = value; }
        }

        protected DateTime createdAt = ServerTime.Now;
        protected DateTime updatedAt = ServerTime.Now;


        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            UpdatableItem other = obj as UpdatableItem;
            if (other == null)
                return false;
            return Equals(other);
        }

        public virtual bool Equals(UpdatableItem other)
        {
            if (other == null)
                return false;
            return Id.Equals(other.Id);
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }

        public virtual void Recreate()
        {
            Id = GuidComb.Gen();
            createdAt = ServerTime.Now;
            updatedAt = ServerTime.Now;
        }
    }
}
