/*
 * Keeps Location records in an in-memory set and answers the repository calls by filtering,
 * merging into or looking up that set, with no network call. The set, the random source and both
 * failure rates are static, so every instance shares the same data. Each public call except
 * GetAllItems first rolls for a simulated server failure. The id lookups roll again for a
 * transaction timeout once the item is found. Both rates are zero here, so neither failure fires
 * until they are raised.
 */
using System;

using RestSharp;

using System.Collections.Generic;
using System.Linq;
using System.Net;

using Newtonsoft.Json;

using Oblania.Data;

public class LocationRepository : RepositoryBase<Location>
{
    public LocationRepository() : base(Endpoint.DEV_AT_HOME)
    {
    }

    private const string ResourceName = "locations";

    private const string CollectionName = "locations";

    private readonly string epoch;

    private JsonSerializerSettings serializerSettings;

    public override ApiResponse<List<Location>> GetItemsSince(DateTime since)
    {
        this.InjectServerFailure();

        var filtered = new List<Location>();
        // The comparison is strict, so a location created exactly at since is left out.
        filtered.AddRange(LocationRepository.store.Where(location => location.Created > since));

        return new ApiResponse<List<Location>>
        {
            Success = true,
            Content = filtered
        };
    }

    public override ApiResponse<List<Location>> GetAllItems()
    {
        // Asking for everything always throws, so callers must use GetItemsSince or the id
        // lookups.
        throw new NotSupportedException();
    }

    public override ApiResponse<List<Guid>> MergeItems(List<Location> items, DateTime timestamp)
    {
        this.InjectServerFailure();

        // Ids come from every input item, so the reply also lists items that were already stored.
        var eids = items.Select(location => location.Id).ToList();
        // UnionWith adds only items not equal to a stored one under Location's equality, and an
        // equal stored item is kept, not replaced.
        LocationRepository.store.UnionWith(items);

        return new ApiResponse<List<Guid>>
        {
            Success = true,
            Content = eids
        };
    }

    public override ApiResponse<Location> GetItemById(Guid id)
    {
        this.InjectServerFailure();

        if (store.Select(location => location.Id).Contains(id))
        {
            var storedLocation = store.First(location => location.Id == id);
            this.InjectTransactionFailure();

            return new ApiResponse<Location>()
            {
                Success = true,
                Content = storedLocation
            };
        }
        else
        {
            // A missing id is reported by throwing, not by a response with Success set to false.
            throw new ApiException("Not found");
        }
    }

    public override ApiResponse<Location> GetItemByIdNewerThan(Guid id, DateTime newerThan)
    {
        this.InjectServerFailure();

        if (store.Select(location => location.Id).Contains(id))
        {
            var storedLocation = store.First(location => location.Id == id);
            this.InjectTransactionFailure();

            // Equal timestamps count as not newer, so when newerThan equals Created the call
            // throws.
            if (storedLocation.Created <= newerThan)
            {
                throw new ApiException("Not found");
            }

            return new ApiResponse<Location>()
            {
                Success = true,
                Content = storedLocation
            };
        }
        else
        {
            throw new ApiException("Not found");
        }
    }

    private void InjectServerFailure()
    {
        // Failure Injection
        if (random.Next(100) < serverFailureRate)
        {
            throw new ApiException(new RestResponse() { StatusCode = HttpStatusCode.BadGateway, ErrorMessage = "It couldn't possibly be us..." });
        }
    }

    private void InjectTransactionFailure()
    {
        // Failure Injection
        if (random.Next(100) < transactionFailureRate)
        {
            throw new ApiException("Database Transaction Time Out");
        }
    }

    private static HashSet<Location> store = new HashSet<Location>();

    private static int serverFailureRate = 0; // 0-100: percentage chance
    private static int transactionFailureRate = 0; // 0-100: percentage chance
    private static Random random = new Random();
}
