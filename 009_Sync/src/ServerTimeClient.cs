using Oblania.Data;
using RestSharp;
using System;
using Oblania.Sync;
using Endpoint = Oblania.Sync.Endpoint;

// Client that reports the current server time as its expiry date.
internal class ServerTimeClient : BaseApiClient, IExpirable
{
  /// <summary>
  /// Plain key/value pair for JSON payloads.
  /// </summary>
  public class KeyValueEntry
  {
    public string Key { get; set; }
    public string Value { get; set; }
  }

  // Constructs the rest client around the development endpoint.
  public ServerTimeClient() : base(Endpoint.Development)
  {
    ;
  }

  // Always reports as expired.
  // @return Always returns true for this class
  public bool IsExpired()
  {
    // Always expired, so callers never treat a cached value as current.
    return true;
  }

  // Gets the server time at the present moment.
  // @return The current server time as a date time object.
  public DateTime? GetExpiryDate()
  {
    // The expiry is whatever ServerTime.Now reports at the moment of the call.
    return ServerTime.Now;
  }
}
