/*
 * Defines a per-location dimming curve that emitters and groups refer to by DimmingCurveId and not
 * by object reference. Emitters and Groups are lazy filters over the location's collections, run
 * again on each enumeration, and they return empty sets when Location is null. Recreate moves
 * every such reference to a freshly generated id before it replaces its own Id, so the links
 * survive the change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Oblania.Data.Entities
{
    /// <summary>
    /// OptIn means only members marked JsonProperty are serialized, which leaves out the derived
    /// Emitters and Groups.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class DimmingCurve : UpdatableItem, ISyncable, ILocatable
    {
        public const string Identifier = "DimmingCurve";

        [JsonProperty("dim_id")]
        public virtual int DimId { get; set; }

        [JsonProperty("dtw_id")]
        public virtual int DtwId { get; set; }

        [JsonProperty("dim_curve_id", NullValueHandling = NullValueHandling.Ignore)]
        public virtual int DimmingCurveId { get; set; }

        [JsonProperty("content_id", NullValueHandling = NullValueHandling.Ignore)]
        public virtual Guid DefaultLightContentId { get; set; }

        [JsonProperty("location")]
        public Location Location { get; set; }

        [JsonIgnore]
        public IEnumerable<Emitter> Emitters
        {
            get
            {
                if (Location == null)
                    return new HashSet<Emitter>();

                // The query is deferred, so it reflects the collection and Id as they are at
                // enumeration time.
                return Location.Emitters.Where(gw => gw.DimmingCurveId == Id);
            }
        }

        [JsonIgnore]
        public IEnumerable<Group> Groups
        {
            get
            {
                if (Location == null)
                {
                    return new HashSet<Group>();
                }
                return Location.Groups.Where(gx => gx.DimmingCurveId == Id);
            }
        }

        [JsonConstructor]
        internal DimmingCurve()
            : base()
        {
        }

        public DimmingCurve(Location location)
            : base()
        {
            location.AddAssociation(this);
        }

        public string GetIdentifier => Identifier;

        public override void Recreate()
        {
            var newId = GuidComb.Gen();

            #region Update Emitters

            // The matches are materialized before the loop, so the set is fixed while their
            // DimmingCurveId values change.
            foreach (var emitter in Emitters.ToList())
            {
                emitter.DimmingCurveId = newId;
            }

            #endregion Update Emitters

            #region Update Groups

            foreach (var group in Groups.ToList())
            {
                group.DimmingCurveId = newId;
            }

            #endregion Update Groups

            // Id changes only after the references are rewritten, because Emitters and Groups
            // match on the current Id. Setting it first would make both queries find nothing.
            Id = newId;
            // Both timestamps reset to the same moment, so the curve counts as newly created.
            createdAt = ServerTime.Now;
            updatedAt = ServerTime.Now;
        }
    }
}
