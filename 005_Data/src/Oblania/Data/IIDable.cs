/*
 * Gives an item a settable, non-nullable Guid identity.
 */
using System;

namespace Oblania.Data
{
    public interface IIDable
    {
        Guid Id { get; set; }
    }
}
