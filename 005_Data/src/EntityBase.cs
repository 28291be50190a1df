using System;
using Newtonsoft.Json;

/// <summary>
/// Base type.
/// </summary>
public class EntityBase : IEquatable<EntityBase>, IOptionalReference
{
    /// <summary>
    /// Identity of the record; serialized as "id" and left out of the JSON when null. Equality
    /// compares only this value.
    /// </summary>
    private Guid? parentId;

    [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
    public virtual Guid? ParentId
    {
        get
        {
            return parentId;
        }
        set
        {
            parentId = value;
        }
    }

    private DateTime createdAt;

    [JsonProperty("created_at", NullValueHandling = NullValueHandling.Ignore)]
    public virtual DateTime CreatedAt
    {
        get
        {
            return createdAt;
        }
        set
        {
            createdAt = value;
        }
    }
    private DateTime updatedAt;

    [JsonProperty("updated_at", NullValueHandling = NullValueHandling.Ignore)]
    public virtual DateTime UpdatedAt
    {
        get
        {
            return updatedAt;
        }
        set
        {
            updatedAt = value;
        }
    }

    public EntityBase()
    {
    }

    /// <summary>
    /// Two base types are equal if their ID's are equal
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public override bool Equals(object obj)
    {
        // Basic object null checking
        if (obj == null)
        {
            return false;
        }

        // Same type checking
        EntityBase bt = obj as EntityBase;

        // Any object that is not an EntityBase, including one of an unrelated type, is never
        // equal.
        if (bt == null)
        {
            return false;
        }

        return Equals(bt);
    }

    /// <summary>
    /// Two base types are equal if their ID's are equal
    /// </summary>
    /// <param name="other"></param>
    /// <returns></returns>
    public virtual bool Equals(EntityBase other)
    {
        // Two records with null ids compare equal here, since Nullable<Guid>.Equals treats two
        // empty values as equal.
        if (other == null)
        {
            return false;
        }
        // Only the id is compared; timestamps and subclass fields are ignored, so records of
        // different subclasses with the same id are equal.
        return (ParentId.Equals(other.ParentId));
    }
}
