using Oblania.Data;
using RestSharp;
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Diagnostics;
using Oblania.Sync;
using Endpoint = Oblania.Sync.Endpoint;

/**
 * This abstract class defines the operations for syncing items with the server.
 */
public abstract class SyncClient<TSyncable> : BaseApiClient
    where TSyncable : class, ISyncable
{
  // constructor.
  // @param endpoint The server endpoint to which messages will be sent.
  [DebuggerNonUserCode]
  public SyncClient(Endpoint endpoint) : base(endpoint)
  {
    // Keys and base URL come from the base constructor, chosen by the endpoint the subclass passes
    // in. Implementations signal "no change" or "not ready" by throwing ApiException, as
    // LocationSyncClient does, rather than returning a failed response.
    ;
  }

  // Gets the items that are newer than the given time.
  // @param since The time after which items are included in the result.
  // @return A result that contains the items.
  public abstract ApiResponse<List<TSyncable>> GetChangedSince(DateTime since);

  // Gets all the items.
  // @return A result that contains the items.
  public abstract ApiResponse<List<TSyncable>> GetAll();

  // Merges the provided items.
  // @param items The items to merge.
  // @return A result that contains the IDs of the merged items.
  public abstract ApiResponse<List<Guid>> MergeItems(List<TSyncable> items, DateTime updateTime);

  // Gets a specific item by ID.
  // @param id The ID of the item.
  // @return A result that contains the item requested.
  public abstract ApiResponse<TSyncable> GetById(Guid id);

  // Gets a given item by ID, only if it's newer than
  // the specified time.
  // @param id        The ID of the item.
  // @param sinceTime The time after which the item is to be considered new enough
  // to retrieve.
  // @return A result that contains the item requested.
  public abstract ApiResponse<TSyncable> GetByIdIfModifiedSince(Guid id, DateTime sinceTime);
}
