/*
 * Base entity that gives every object a Guid identity from GuidFactory at construction, plus
 * created and updated timestamps from SystemClock; equality is by Id alone.
 */
using System;
using Newtonsoft.Json;

public class Entity : IEntity, IEquatable<Entity>, IIdentifiable
{
    [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
    public virtual Guid Id { 
        get;
        set;
    }
    
    [JsonIgnore]
    public virtual String IdText
    {
        get { return Id.ToString(); }
    }
    [JsonProperty("created_at")]
    public virtual DateTime CreatedAt {
        // Rebuilds the stored value from its parts, dropping sub-second precision but keeping
        // Kind, so 12:30:45.678 reads back as 12:30:45; UpdatedAt does the same.
        get { return new DateTime(createdAt.Year, createdAt.Month, createdAt.Day, createdAt.Hour, createdAt.Minute, createdAt.Second, createdAt.Kind); }
        set { createdAt = value; } 
    }
    [JsonProperty("updated_at")]
    public virtual DateTime UpdatedAt {
        get { return new DateTime(updatedAt.Year, updatedAt.Month, updatedAt.Day, updatedAt.Hour, updatedAt.Minute, updatedAt.Second, updatedAt.Kind); }
        set { updatedAt = value; }
    }
    protected DateTime createdAt = SystemClock.Now;
    protected DateTime updatedAt = SystemClock.Now;
    public Entity()
    {
        this.Id = GuidFactory.NewGuid();
    }

    public override bool Equals(object obj)
    {
        if (obj == null) return false;
        Entity objAsEntity = obj as Entity;
        if (objAsEntity == null) return false;
        else return Equals(objAsEntity);
    }

    /// <summary>
    /// Entities with equal Id are equal even if every other property differs, and the comparison
    /// ignores which subclass each one is.
    /// </summary>
    public virtual bool Equals(Entity other)
    {
        if (other == null) return false;
        return (this.Id.Equals(other.Id));
    }

    public virtual void Reset()
    {
        // The new Id means the reset entity no longer equals copies made before the call.
        Id = GuidFactory.NewGuid();
        createdAt = SystemClock.Now;
        updatedAt = SystemClock.Now;
    }
}
