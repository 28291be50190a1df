using System;

/// <summary>
/// An entity of the global model: identified by its Guid (Entity implements it).
/// </summary>
public interface IEntity
{
    Guid Id { get; set; }
}

/// <summary>
/// An entity that carries the time of its last change, compared when syncing.
/// </summary>
public interface ICanUpdate
{
    DateTime UpdatedAt { get; set; }
}
