using Oblania.Data;
using Oblania.Data.Entities;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using System.Net;
using Oblania.Sync;
using Endpoint = Oblania.Sync.Endpoint;

// Sync client for locations that keeps the locations in memory and can
// simulate failed or still processing requests.
public class LocationSyncClient : SyncClient<Location>
{
  private const string ResourceName = "locations";

  // The category to use for the locations.
  private const string CategoryName = "locations";

  // storage for the locations merged as part of a sync.
  private static HashSet<Location> storedLocations = new HashSet<Location>();

  /// <summary>
  /// Random.Next(100) yields 0–99, so 0 never fails and 100 always fails. The same range applies to
  /// stillProcessingPercent.
  /// </summary>
  private static int failurePercent = 0;

  private static int stillProcessingPercent = 0;

  private readonly string resourcePrefix;

  private JsonSerializerSettings serializerSettings;

  private static Random random = new Random();

  // Constructs the rest client around the development endpoint.
  public LocationSyncClient() : base(Endpoint.Development)
  {
    ;
  }

  public override ApiResponse<List<Location>> GetChangedSince(DateTime since)
  {
    this.SimulateRandomFailure();

    var toreturn = new List<Location>();
    // Strictly newer only. A location updated exactly at since is left out.
    toreturn.AddRange(LocationSyncClient.storedLocations.Where(s => s.UpdatedAt > since));

    return new ApiResponse<List<Location>>
               {
                   Success = true,
                   Content = toreturn
               };
  }

  // Getting all of the locations is not supported.
  public override ApiResponse<List<Location>> GetAll()
  {
    throw new NotSupportedException();
  }

  // Stores the new or changed locations.
  // @param items the locations to sync.
  // @return The IDs of the stored locations.
  public override ApiResponse<List<Guid>> MergeItems(List<Location> items, DateTime updateTime)
  {
    this.SimulateRandomFailure();

    // IDs are returned for every item passed in, including ones the set already held.
    var idsToReturn = items.Select(p => p.Id).ToList();
    LocationSyncClient.storedLocations.UnionWith(items);

    return new ApiResponse<List<Guid>>
               {
                 Success = true,
                 Content = idsToReturn
               };
  }

  // Gets a location by identifier.
  // @param id the ID of the location to fetch.
  // @return The result that holds the location.
  public override ApiResponse<Location> GetById(Guid id)
  {
    this.SimulateRandomFailure();

    // An unknown ID is reported like the server's "No sync needed" sentinel, not as an error.
    if (LocationSyncClient.storedLocations.Select(p => p.Id).Contains(id))
    {
      var toreturn = LocationSyncClient.storedLocations.First(p => p.Id == id);
      // "Still Processing" is only simulated for locations that exist.
      this.SimulateStillProcessing();
      return new ApiResponse<Location>
                 {
                     Success = true,
                     Content = toreturn
                 };
    }

    throw new ApiException("No sync needed");
  }

  // Gets a location by identifier, if it has
  // changed since the specified time.
  // @param id The ID of the location.
  // @param sinceTime The time after which the location is included.
  // @return The result that holds the location.
  public override ApiResponse<Location> GetByIdIfModifiedSince(Guid id, DateTime sinceTime)
  {
    this.SimulateRandomFailure();

    if (LocationSyncClient.storedLocations.Select(p => p.Id).Contains(id))
    {
      var templocation = LocationSyncClient.storedLocations.First(p => p.Id == id);
      this.SimulateStillProcessing();
      // An equal timestamp counts as unchanged.
      if (templocation.UpdatedAt <= sinceTime)
      {
        throw new ApiException("No sync needed");
      }
      else
      {
        return new ApiResponse<Oblania.Data.Entities.Location>
                   {
                     Success = true,
                     Content = templocation
                   };
      }
    }

    throw new ApiException("No sync needed");
  }

  private void SimulateRandomFailure()
  {
    if (LocationSyncClient.random.Next(100) < failurePercent)
    {
      // Mimics a gateway failure so callers exercise their error path.
      var resp = new RestResponse();
      resp.StatusCode = HttpStatusCode.BadGateway;
      resp.ErrorMessage = "Message failed";
      throw new ApiException(resp);
    }
  }

  private void SimulateStillProcessing()
  {
    if (LocationSyncClient.random.Next(100) < stillProcessingPercent)
    {
      throw new ApiException("Still Processing");
    }
  }
}
