/*
 * Exposes only a read-only nullable Guid Id, unlike IIDable's settable non-null one.
 */
using System;

namespace Oblania.Data.Entities.Interfaces
{
    public interface IProductionAPISyncable
    {
        Guid? Id { get; }
    }
}
