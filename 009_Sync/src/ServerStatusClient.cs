/*
 * Probes the server. IsServerOnline pings a status resource with short timeouts and retries, and
 * GetServerTimeUtc reads the server clock and returns it as UTC. KeyValueEntry is a plain nested
 * key/value holder.
 */
using System;

using RestSharp;
using Oblania.Data;

public class ServerStatusClient : S3ClientBase, IClient
{
    public ServerStatusClient(Endpoint endpoint) : base(endpoint)
    {
    }

    public bool IsServerOnline()
    {
        var restRequest = Identity.Create(Method.GET, StringLookup.GetString(11690));
        restRequest.Timeout = 2000;
        // Up to three attempts, each with a 2000 ms timeout. A null reply or an exception moves on
        // to the next attempt, and only an exception on the third attempt propagates. For example,
        // if attempt one throws and attempt two returns a reply, the loop stops and that reply is
        // checked.
        int num = 3;
        ApiResponse<string> result = null;
        for (int i = 0; i < num; i++)
        {
            try
            {
                result = this.ExecuteAndDeserialize<ApiResponse<string>>(restRequest);
                if (result != null)
                {
                    break;
                }
            }
            catch (Exception ex)
            {
                if (i == num - 1)
                {
                    throw ex;
                }
            }
        }
        // Online only when a reply arrived and its Content matches the expected looked-up text;
        // three null replies give false.
        return result != null && result.Content == StringLookup.GetString(11693);
    }

    public DateTime? GetServerTimeUtc()
    {
        var restRequest = Identity.Create(Method.GET, StringLookup.GetString(11611));
        var response = this.ExecuteAndDeserialize<ApiResponse<string>>(restRequest);
        if (response == null)
        {
            return default(DateTime?);
        }
        // The text is parsed with DateTime.Parse, which throws FormatException on unreadable text,
        // and is then converted from the machine's local zone to UTC.
        DateTime? t = new DateTime?(DateTime.Parse(response.Content));
        return t.HasValue ? new DateTime?(TimeZoneInfo.ConvertTimeToUtc(t.Value, TimeZoneInfo.Local)) : default(DateTime?);
    }

    public class KeyValueEntry
    {
        private string key;
        private string value;

        public string Key
        {
            get
            {
                return this.key;
            }
            set
            {
                this.key = value;
            }
        }

        public string Value
        {
            get
            {
                return this.value;
            }
            set
            {
                this.value = value;
            }
        }
    }
}
