/*
 * A Guid-identified item that carries settable creation and last-update timestamps.
 */
using System;

namespace Oblania.Data
{
    public interface IUpdatableItem
    {
        DateTime CreatedAt { get; set; }
        Guid Id { get; set; }
        DateTime UpdatedAt { get; set; }
    }
}
