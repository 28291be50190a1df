/*
 * Items that carry an id, a PAN id and a server-deletion flag.
 */
using System;

namespace com.oblania.API.Implementation
{
    internal interface IIdentifiable
    {
        Guid Id { get; }

        Guid PANId { get; }

        bool DeletedFromServer { get; set; }
    }
}
