/*
 * Exposes stored items and their ids, and creates a sync service for the hub it is given.
 */
using System;
using System.Collections.Generic;

namespace com.oblania.API.Implementation
{
    internal interface IRepository
    {
        IEnumerable<Guid> AllItemIds { get; }

        IEnumerable<IIdentifiable> AllItems { get; }

        ISyncService CreateSyncService(
            mgucsencjg hub);
    }
}
