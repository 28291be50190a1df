/*
 * An item with a Guid Id, a settable Location and a string identifier getter.
 */
using System;
using Oblania.Data.Entities;

namespace Oblania.Data
{
    public interface ILocatable
    {
        string GetIdentifier { get; }
        Guid Id { get; set; }
        Location Location { get; set; }
    }
}
