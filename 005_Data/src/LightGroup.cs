using Newtonsoft.Json;
using System.Collections.Generic;

/// <summary>
/// Content group is a collection of common content. 
/// </summary>
[JsonObject(MemberSerialization.OptIn)]
public class LightGroup : Entity, IEntity
{
    /// <summary>
    /// The title of the content
    /// </summary>
    [JsonProperty("title")]
    public virtual string Title { get; set; }

    /// <summary>
    /// The display order if specified determines where this model should be displayed in a list.
    /// </summary>
    [JsonProperty("display_order", NullValueHandling = NullValueHandling.Ignore)]
    public virtual int DisplayOrder { get; set; }

    /// <summary>
    /// The list of the actual content
    /// </summary>
    [JsonProperty("contents_attributes")]
    public virtual IList<LightSetting> Contents { get; set; }

    /// <summary>
    /// The description if any for this content
    /// </summary>
    [JsonProperty("description", NullValueHandling = NullValueHandling.Ignore)]
    public virtual string Description { get; set; }

    /// <summary>
    /// If true, this content is visible to everyone
    /// </summary>
    [JsonProperty("is_public")]
    public virtual bool IsPublic { get; set; }

    public LightGroup()
    {
        // Contents starts as an empty list so callers can add settings without a null check;
        // deserialization can still replace it with the incoming list.
        Contents = new List<LightSetting>();
    }

    public override string ToString()
    {
        // A group with no title prints as the shared null marker rather than an empty string.
        return Title ?? CONSTANT.NULL;
    }
}
