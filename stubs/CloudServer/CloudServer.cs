// Small working replacement for the cloud account, sync and content server that 009_Sync's RestSharp
// clients call (the routes and shapes those clients use). It listens on 127.0.0.1, keeps in memory
// what it is sent and returns it: users, locations (with the entities nested in them), the
// api/v4/{resource}.json items, content, desktop info and device registrations. Releases are the
// descriptor files (*.json) found in the folder given with --releases, and the binaries beside them
// are served under files/. The sign-in part (oauth/token) is a plain stand-in: it accepts the users
// created on this server with their passwords and refuses any other.
// Start: mono CloudServer.exe [--port 3004] [--releases DIR]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class CloudServer : IDisposable
{
    class Account { public int Id; public string Name, Email, Password; public JObject SyncInfo, DesktopInfo; }
    class Item { public JObject Json; public string Owner, LocationId; public DateTime ReceivedAt; }

    readonly HttpListener listener = new HttpListener();
    readonly object sync = new object();
    readonly Dictionary<string, Account> users = new Dictionary<string, Account>(StringComparer.OrdinalIgnoreCase);
    readonly Dictionary<string, string> accessTokens = new Dictionary<string, string>();
    readonly Dictionary<string, string> refreshTokens = new Dictionary<string, string>();
    readonly Dictionary<string, Dictionary<string, Item>> resources = new Dictionary<string, Dictionary<string, Item>>();
    readonly Dictionary<string, HashSet<string>> sharedWith = new Dictionary<string, HashSet<string>>();
    readonly List<JObject> registrations = new List<JObject>();
    readonly string releasesDir;

    public string BaseUrl { get; }
    public IList<JObject> Registrations { get { lock (sync) return registrations.ToList(); } }

    public IList<JObject> ItemsOf(string resource)
    {
        lock (sync) return Store(resource).Values.Select(i => i.Json).ToList();
    }

    public JObject DesktopInfoOf(string email)
    {
        lock (sync) return users.ContainsKey(email) ? users[email].DesktopInfo : null;
    }

    public CloudServer(int port, string releasesDir = null)
    {
        BaseUrl = "http://127.0.0.1:" + port + "/";
        this.releasesDir = releasesDir;
        listener.Prefixes.Add(BaseUrl);
    }

    public static void Main(string[] args)
    {
        int port = 3004;
        string dir = null;
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--port") port = int.Parse(args[i + 1]);
            if (args[i] == "--releases") dir = args[i + 1];
        }
        using (var server = new CloudServer(port, dir))
        {
            server.Start();
            Console.WriteLine("Cloud server listening on " + server.BaseUrl);
            Thread.Sleep(Timeout.Infinite);
        }
    }

    public void Start()
    {
        listener.Start();
        new Thread(() =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(_ => Serve(context));
            }
        }) { IsBackground = true }.Start();
    }

    public void Dispose()
    {
        if (listener.IsListening) listener.Stop();
        listener.Close();
    }

    void Serve(HttpListenerContext context)
    {
        var response = context.Response;
        // One request per connection: under Mono a client reusing a kept-alive connection that the listener has
        // closed gets an error instead of a response.
        response.KeepAlive = false;
        try
        {
            var request = context.Request;
            string body;
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
            var args = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string key in request.QueryString.AllKeys.Where(k => k != null)) args[key] = request.QueryString[key];
            if (request.ContentType != null && request.ContentType.StartsWith("application/x-www-form-urlencoded"))
                foreach (var pair in body.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    var kv = pair.Split(new[] { '=' }, 2);
                    args[Uri.UnescapeDataString(kv[0].Replace('+', ' '))] = kv.Length > 1 ? Uri.UnescapeDataString(kv[1].Replace('+', ' ')) : "";
                }
            string path = request.Url.AbsolutePath.Trim('/');
            object result;
            int status;
            lock (sync) status = Route(request.HttpMethod, path, args, body, out result);
            byte[] bytes = result as byte[] ?? Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(result));
            response.StatusCode = status;
            response.ContentType = result is byte[] ? "application/octet-stream" : "application/json";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
        }
        catch (Exception e)
        {
            response.StatusCode = 500;
            var bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(new { success = false, error = e.Message }));
            response.OutputStream.Write(bytes, 0, bytes.Length);
        }
        finally { response.Close(); }
    }

    static object Ok(object content) { return new { success = true, content }; }
    static object Fail(string error) { return new { success = false, error }; }

    int Route(string method, string path, IDictionary<string, string> args, string body, out object result)
    {
        string[] parts = path.Split('/');
        bool post = method == "POST";
        if (path == "oauth/token" && post) return Token(args, out result);
        if (path == "api/n4/v1/register" && post)
        {
            if (Caller(args) == null) { result = Fail("Invalid access token"); return 401; }
            var device = JObject.Parse(body);
            device["registered_by"] = Caller(args).Email;
            registrations.Add(device);
            result = new { success = true };
            return 200;
        }
        if (parts.Length == 2 && parts[0] == "files") return ServeFile(parts[1], out result);
        if (parts.Length == 5 && parts[0] == "api" && parts[2] == "releases") return Release(parts[3], Uri.UnescapeDataString(parts[4]), out result);
        if (parts.Length < 3 || parts[0] != "api" || parts[1] != "v4" || !path.EndsWith(".json")) { result = Fail("Not found: " + path); return 404; }

        string resource = path.Substring("api/v4/".Length, path.Length - "api/v4/".Length - ".json".Length);
        DateTime? since = null;
        if (args.ContainsKey("last_sync")) since = DateTime.Parse(args["last_sync"], CultureInfo.InvariantCulture);
        if (resource == "status") { result = Ok("available"); return 200; }
        if (resource == "time") { result = Ok(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)); return 200; }
        if (resource == "firmware_releases") { result = Ok(Releases("firmware").Where(r => Newer(r, since)).ToList()); return 200; }
        if (resource == "users" && post) return CreateUser(args, out result);
        if (resource == "content_categories/public" || resource == "contents/public")
        {
            result = Ok(Store(resource.Split('/')[0]).Values.Where(i => (bool?)i.Json["is_public"] == true).Select(i => i.Json).ToList());
            return 200;
        }

        Account user = Caller(args);
        if (user == null) { result = Fail("Invalid access token"); return 401; }
        switch (resource)
        {
            case "users/me": result = Ok(new { name = user.Name, email = user.Email, id = user.Id }); return 200;
            case "users/syncinfo": user.SyncInfo = JObject.FromObject(args); result = new { success = true }; return 200;
            case "users/desktopinfo": user.DesktopInfo = JObject.Parse(args["content"]); result = new { success = true }; return 200;
        }
        if (parts.Length == 4 && parts[2] == "locations")
        {
            string id = parts[3].Substring(0, parts[3].Length - ".json".Length);
            Item location;
            if (!Store("locations").TryGetValue(id, out location) || !Visible(location, user)) { result = Ok("Does not exist on server"); return 200; }
            result = Ok(Newer(location.Json, since) ? (object)location.Json : "No Sync Needed");
            return 200;
        }
        if (parts.Length == 5 && parts[2] == "locations")
        {
            string id = parts[3];
            Item location;
            if (!Store("locations").TryGetValue(id, out location) || location.Owner != user.Email) { result = Fail("Location not found"); return 200; }
            if (parts[4] == "share.json" && post)
            {
                string email = args.ContainsKey("email") ? args["email"] : null;
                if (email == null || !users.ContainsKey(email)) { result = Fail("No user with this email"); return 200; }
                if (!sharedWith.ContainsKey(id)) sharedWith[id] = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                sharedWith[id].Add(email);
                location.Json["updated_at"] = DateTime.Now;
                result = new { success = true };
                return 200;
            }
            string res = parts[4].Substring(0, parts[4].Length - ".json".Length);
            result = Ok(Store(res).Values.Where(i => i.LocationId == id && Newer(i.Json, since)).Select(i => i.Json).ToList());
            return 200;
        }
        if (resource.Contains("/")) { result = Fail("Not found: " + path); return 404; }
        if (post)
        {
            var ids = new List<string>();
            foreach (JObject json in JArray.Parse(args["content"]).OfType<JObject>())
                ids.Add(Save(resource, json, user, (string)json["location_id"]));
            result = Ok(ids);
            return 200;
        }
        string locationId = args.ContainsKey("location_id") ? args["location_id"] : null;
        result = Ok(Store(resource).Values
            .Where(i => Visible(i, user) && Newer(i.Json, since) && (locationId == null || i.LocationId == locationId))
            .Select(i => i.Json).ToList());
        return 200;
    }

    int Token(IDictionary<string, string> args, out object result)
    {
        Account user = null;
        string grant = args.ContainsKey("grant_type") ? args["grant_type"] : null;
        if (grant == "password" && args.ContainsKey("username") && users.TryGetValue(args["username"], out user)
            && (!args.ContainsKey("password") || user.Password != args["password"]))
            user = null;
        string email;
        if (grant == "refresh_token" && args.ContainsKey("refresh_token") && refreshTokens.TryGetValue(args["refresh_token"], out email))
        {
            refreshTokens.Remove(args["refresh_token"]);
            user = users[email];
        }
        if (user == null)
        {
            result = new { error = "invalid_grant", error_description = "The provided authorization grant is invalid." };
            return 401;
        }
        string access = Guid.NewGuid().ToString("N"), refresh = Guid.NewGuid().ToString("N");
        accessTokens[access] = user.Email;
        refreshTokens[refresh] = user.Email;
        result = new { access_token = access, refresh_token = refresh, token_type = "bearer", expires_in = "7200" };
        return 200;
    }

    int CreateUser(IDictionary<string, string> args, out object result)
    {
        string email = args.ContainsKey("email") ? args["email"] : null;
        if (string.IsNullOrEmpty(email) || !args.ContainsKey("password")) { result = Fail("Email and password are required"); return 200; }
        if (users.ContainsKey(email)) { result = Fail("This email is already in use"); return 200; }
        users[email] = new Account { Id = users.Count + 1, Name = args.ContainsKey("name") ? args["name"] : null, Email = email, Password = args["password"] };
        result = new { success = true };
        return 200;
    }

    // Stores an item under its resource; a location's nested "*_attributes" lists are stored as
    // their own resources, so api/v4/{resource}.json?location_id= returns them.
    string Save(string resource, JObject json, Account user, string locationId)
    {
        string id = (string)json["id"] ?? Guid.NewGuid().ToString();
        Item old;
        if (Store(resource).TryGetValue(id, out old) && old.Owner != user.Email && !Visible(old, user))
            throw new InvalidOperationException("Item " + id + " belongs to another user");
        Store(resource)[id] = new Item { Json = json, Owner = old != null ? old.Owner : user.Email, LocationId = locationId, ReceivedAt = DateTime.Now };
        if (resource == "locations")
            foreach (var prop in json.Properties().Where(p => p.Name.EndsWith("_attributes") && p.Value is JArray))
                foreach (JObject child in prop.Value.OfType<JObject>().Where(c => c["id"] != null))
                    Save(prop.Name.Substring(0, prop.Name.Length - "_attributes".Length), child, user, id);
        return id;
    }

    Dictionary<string, Item> Store(string resource)
    {
        Dictionary<string, Item> store;
        if (!resources.TryGetValue(resource, out store)) resources[resource] = store = new Dictionary<string, Item>();
        return store;
    }

    bool Visible(Item item, Account user)
    {
        HashSet<string> shares;
        string locationId = item.LocationId ?? (string)item.Json["id"];
        return item.Owner == user.Email || (locationId != null && sharedWith.TryGetValue(locationId, out shares) && shares.Contains(user.Email));
    }

    // last_sync comes in whole seconds ("yyyy-MM-dd HH:mm:ss"), so updated_at is compared in whole seconds too.
    static bool Newer(JObject json, DateTime? since)
    {
        var updated = json["updated_at"];
        if (since == null || updated == null || updated.Type == JTokenType.Null) return true;
        DateTime at = updated.Type == JTokenType.Date ? (DateTime)updated : DateTime.Parse((string)updated, CultureInfo.InvariantCulture);
        return at.AddTicks(-(at.Ticks % TimeSpan.TicksPerSecond)) > since.Value;
    }

    Account Caller(IDictionary<string, string> args)
    {
        string email;
        return args.ContainsKey("access_token") && args["access_token"] != null && accessTokens.TryGetValue(args["access_token"], out email) ? users[email] : null;
    }

    // A release is a descriptor file DIR/{kind}/*.json; its "file" names the binary beside it, which
    // is served at files/{file} and named in firmware_path.url.
    IEnumerable<JObject> Releases(string kind)
    {
        string dir = releasesDir == null ? null : Path.Combine(releasesDir, kind);
        if (dir == null || !Directory.Exists(dir)) yield break;
        foreach (string file in Directory.GetFiles(dir, "*.json").OrderBy(f => f))
        {
            var json = JObject.Parse(File.ReadAllText(file));
            if (json["file"] != null) json["firmware_path"] = new JObject { ["url"] = BaseUrl + "files/" + kind + "-" + (string)json["file"] };
            if (json["updated_at"] == null) json["updated_at"] = File.GetLastWriteTime(file);
            yield return json;
        }
    }

    int Release(string kind, string version, out object result)
    {
        var release = Releases(kind).FirstOrDefault(r => (string)r["version"] == version || (string)r["title"] == version);
        result = release != null ? Ok(release) : Fail("No " + kind + " release " + version);
        return release != null ? 200 : 404;
    }

    int ServeFile(string name, out object result)
    {
        int dash = name.IndexOf('-');
        string file = releasesDir == null || dash < 0 ? null : Path.Combine(releasesDir, name.Substring(0, dash), Path.GetFileName(name.Substring(dash + 1)));
        if (file == null || !File.Exists(file)) { result = Fail("No file " + name); return 404; }
        result = File.ReadAllBytes(file);
        return 200;
    }
}
