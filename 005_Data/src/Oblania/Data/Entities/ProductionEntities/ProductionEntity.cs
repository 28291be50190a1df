/*
 * Base for production records that carries an Id and the creation and update timestamps, and
 * defines equality by Id alone. Equals(object) narrows its argument to ProductionEntity and hands
 * it to the typed Equals. As a result, derived records such as Measurement compare equal whenever
 * their Ids match, even across different derived types.
 */
using Oblania.Data.Entities.Interfaces;
using Newtonsoft.Json;
using System;

namespace Oblania.Data.Entities.ProductionEntities
{
    public class ProductionEntity : IEquatable<ProductionEntity>, IProductionAPISyncable
    {
        /// <summary>
        /// Unique ID
        /// </summary>
        [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
        public virtual Guid? Id { get; set; }

        /// <summary>
        /// Date/time of creation (UTC)
        /// </summary>
        [JsonProperty("created_at", NullValueHandling = NullValueHandling.Ignore)]
        public virtual DateTime CreatedAt { get; set; }

        /// <summary>
        /// Date/time of last update (UTC)
        /// </summary>
        [JsonProperty("updated_at", NullValueHandling = NullValueHandling.Ignore)]
        public virtual DateTime UpdatedAt { get; set; }

        public ProductionEntity()
        {
        }

        #region IEquatable

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            // The as cast yields null for any object that is not a ProductionEntity, so such
            // objects return false instead of throwing.
            ProductionEntity dupeObj = obj as ProductionEntity;
            if (dupeObj == null)
            {
                return false;
            }

            return Equals(dupeObj);
        }

        public virtual bool Equals(ProductionEntity other)
        {
            if (other == null)
            {
                return false;
            }

            // Compares nullable Guids: two entities that both have a null Id are equal, and a null
            // Id never equals a set one. Timestamps and all other fields are ignored.
            return Id.Equals(other.Id);
        }

        #endregion IEquatable
    }
}
