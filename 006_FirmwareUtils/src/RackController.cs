using System;
using System.Net;
using System.IO;
using System.Text;
using System.Threading;
using System.Runtime.Serialization.Json;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Threading.Tasks;

using Oblania.FirmwareUtils;	// for serialization classes

// Object to handle communication with a rack controller over HTTP using the JSON API
public class RackController
{
    #region constructor and public members

    // local member variables
    public string Description { get; private set; }
    public string RackId { get; private set; }
    public string HostAddress { get; private set; }
    public string[] PalletIds { get; private set; }
    public string Name { get; private set; }
    public string Label { get; set; }

    private bool _initCalled = false;

    // no default contructor

    // initialize the controller
    public RackController(string rackName, string rackIP)
    {
        Name = rackName;
        HostAddress = rackIP;

        Label = "Closet";
    }

    // make sure we have fetched the configuration for this controller
    public void EnsureLoaded()
    {
        if (_initCalled == false)
        {
            LoadConfiguration();

            _initCalled = true;
        }
    }

    // Overwrite the rackId and pallets for the controller
    public void AddPallets(string rackId, bool useAllGpios = false)
    {
        // Physical header pin numbers to consider for new pallets; each new pallet id is
        // "<rackId>:<pin>", e.g. "R1:12".
        var output = new List<int>() {3, 5, 7, 8, 10, 11, 12, 13, 15, 16, 18, 19, 21, 22, 23, 24, 26}; // gpio ids

        var config = FetchConfiguration();

        config.RackID = rackId;

        // Existing pallets are kept and new ones are appended after them, so the positions used by
        // the ?p= index stay the same for the old entries.
        var pList = config.Pallets.ToList();
        foreach (var gpio in output)
        {
            // With useAllGpios every pin in the list is appended even if a pallet already uses it,
            // so calling this twice duplicates all of them.
            if (useAllGpios == false)
            {
                // make sure the gpio isn't already defined
                if (config.Pallets.Any(pallet => pallet.GPIO == gpio) == true)
                {
                    continue;
                }
            }

            // and add a new pallet
            var palletData = new PalletData
            {
                PalletID = $"{config.RackID}:{gpio}",
                GPIO = gpio,
                Inverted = 0
            };
            pList.Add(palletData);
        }
        config.Pallets = pList.ToArray();

        // SaveConfiguration reloads afterwards, so PalletIds reflects the new pallets once this
        // returns.
        SaveConfiguration(config);
    }

    // upload a configuration to the controller and reload the local data
    public void SaveConfiguration(ControllerConfiguration config)
    {
        // make sure we are initialized
        EnsureLoaded();

        string configUrl = ControllerJsonUrl;
        QueueUploadJson(configUrl, config, 10);

        LoadConfiguration();
    }

    // check the local controller for a match for a pallet id and return its on/off state
    public bool GetPalletState(string palletId)
    {
        // An empty host address means there is no controller to ask, and such a pallet is reported
        // as on.
        if (HostAddress == "")
            return true;

        // make sure we are initialized
        EnsureLoaded();

        // The position in PalletIds is the index the controller expects in ?p=, so PalletIds must
        // follow the controller's own order.
        int pos = DoesMatchPallet(palletId);
        if (pos == -1)
            throw new Exception("Could not find a match for the pallet id in the controller list");
        string uriString = ControllerJsonUrl + $"?p={pos}";

        var result = QueueFetchJson<StateData>(uriString);

        return (result.State != 0);   // on is just !off
    }

    // Set the on/off state of a pallet on the local controller
    public void SetPalletState(string palletId, bool value)
    {
        // With an empty host address the call does nothing.
        if (HostAddress == "")
            return;

        // make sure we are initialized
        EnsureLoaded();

        int pos = DoesMatchPallet(palletId);
        if (pos == -1)
            throw new Exception("Could not find a match for the pallet id in the controller list");
        string uriString = ControllerJsonUrl + $"?p={pos}";

        var data = new StateData() { State = value ? 1 : 0 };

        QueueUploadJson(uriString, data, 10);
    }

    // Find all controllers that exist on the network on a background thread
    public static async Task<List<RackController>> DiscoverAsync()
    {
        // Discovery blocks for at least a second per interface and then does HTTP fetches, so it
        // runs on the thread pool.
        return await Task.Run(() => { return DiscoverAll(); });
    }
    public static List<RackController> DiscoverAll()
    {
        System.Console.WriteLine($"FindControllers Start!");
        List<RackController> list = DiscoverOnAllInterfaces().ToList<RackController>();
            
        foreach (RackController ctrlr in list)
        {
            // Each found controller is loaded here; one unreachable controller throws and aborts
            // the whole discovery.
            ctrlr.EnsureLoaded();
        }

        System.Console.WriteLine($"FindControllers Done!");

        return list.ToList<RackController>();
    }

    // find all controllers reachable from each local ip address
    public static RackController[] DiscoverOnAllInterfaces()
    {
        List<RackController> list = new List<RackController>();

        // get the local ip address
        string myHostName = Dns.GetHostName();
        IPHostEntry myIPHostEntry = Dns.GetHostEntry(myHostName);
        foreach (IPAddress addr in myIPHostEntry.AddressList)
        {
            // Only IPv4 addresses are used, since the probe is sent to the IPv4 limited broadcast
            // address.
            if (addr.AddressFamily != AddressFamily.InterNetwork)
                continue;

            list.AddRange(DiscoverOnAddress(addr.ToString()));
        }

        return list.ToArray();
    }

    public static RackController[] DiscoverOnAddress(string ip)
    {
        IPAddress addr = IPAddress.Parse(ip);
        // Port zero lets the OS pick a free local port, so replies come back to that port on this
        // interface.
        IPEndPoint ep = new IPEndPoint(addr, 0);   // use port zero

        return BroadcastDiscover(ep);
    }

    public static RackController[] BroadcastDiscover(IPEndPoint ep)
    {
        List<RackController> list = new List<RackController>();

        var udpClient = new UdpClient(ep);
        udpClient.EnableBroadcast = true;
        var sendbuff = new byte[] { 42 };
        // A single byte probe to port 41234; controllers answer with "key=value" lines that
        // include rackID.
        udpClient.Send(sendbuff, 1, "255.255.255.255", 41234);

        // The wait ends once no reply has arrived for more than one second, measured from the last
        // reply, so a steady stream of replies keeps it waiting.
        DateTime lastReceived = DateTime.Now;
        bool timeout = false;
        while (!timeout)
        {
            // Polling Available means this loop spins and keeps a core busy for the whole wait.
            if (udpClient.Available > 0)
            {
                IPEndPoint rep = new IPEndPoint(IPAddress.Any, 0);
                Byte[] receiveBytes = udpClient.Receive(ref rep);
                string returnData = Encoding.ASCII.GetString(receiveBytes);
                string rackId;
                if (TryParseUDPResponse(returnData, out rackId))
                {
                    Console.WriteLine("ControllerNetworkInfo:" + rackId + rep.Address.ToString());
                    // The rackID from the reply becomes the controller's Name; RackId is only
                    // filled once the configuration is loaded.
                    var controller = new RackController(rackId, rep.Address.ToString());
                    list.Add(controller);
                }
                lastReceived = DateTime.Now;
            }

            System.DateTime now = System.DateTime.Now;
            if ((DateTime.Now - lastReceived).TotalSeconds > 1.0f)   // 1 second timeout
            {
                timeout = true;
                break;
            }
        }

        // Sorting is ordinal by CompareTo on Name; a null Name would throw.
        list.Sort(CompareByName);  // sort by name
        return list.ToArray();
    }

    public static int CompareByName(RackController a, RackController b)
    {
        return a.Name.CompareTo(b.Name);
    }

#endregion

    #region Private methods

    // fetch the configuration and keep its description, rack id and pallet ids
    private void LoadConfiguration()
    {
        var config = FetchConfiguration();

        Description = config.Description;
        RackId = config.RackID;
        // Pallets must be non-null in the JSON, or Length throws.
        PalletIds = new string[config.Pallets.Length];
        for (int i = 0; i < config.Pallets.Length; i++)
            PalletIds[i] = config.Pallets[i].PalletID;
    }

    private string ControllerJsonUrl
    {
        get { return FwUtils.GetControllerJsonURL(HostAddress); }
    }

    private ControllerConfiguration FetchConfiguration()
    {
        string configUrl = ControllerJsonUrl;

        // try a few times, failing may be ooo the network isn't fully responsive yet (i.e. port open how handled?)
        for (int i = 0; i < 10; i++)
        {
            ControllerConfiguration config = null;
            try
            {
                config = QueueFetchJson<ControllerConfiguration>(configUrl);
            }
            catch (WebException)
            {
            }
            catch (IOException)
            {
            }
            // A body that does not deserialize to T gives null, which counts as a failed attempt;
            // at most 10 tries about 100 ms apart.
            if (config != null)
            {
                return config;
            }

            System.Threading.Thread.Sleep(100);
        }

        throw new Exception("failed to get the config");
    }

    private T QueueFetchJson<T>(string uriString) where T : class
    {
        HttpWebRequest req = (HttpWebRequest)WebRequest.Create(uriString);

        using (HttpWebResponse resp = req.GetResponse() as HttpWebResponse)
        {
            // GetResponse already throws WebException for error status codes, so this only sees
            // other non-OK success codes.
            if (resp.StatusCode != HttpStatusCode.OK)
            {
                throw new Exception("Error fetching data. Server returned status code: ");
            }

            resp.GetResponseStream();

            var serializer = new DataContractJsonSerializer(typeof(T));
            var obj = serializer.ReadObject(resp.GetResponseStream());
            var json = obj as T;
            return json;
        }
    }

    private void QueueUploadJson<T>(string uriString, T data, int maxAttempts)
    {
        var serializer = new DataContractJsonSerializer(typeof(T));
        var stream = new MemoryStream();
        serializer.WriteObject(stream, data);
        // The stream is rewound so the reader gets the JSON from the start.
        stream.Position = 0;
        StreamReader reader = new StreamReader(stream);
        string jsonString = reader.ReadToEnd();

        // try a few times, failing may be ooo the network isn't fully responsive yet (i.e. port open how handled?)
        QueueUploadJsonString(uriString, jsonString, maxAttempts);
    }

    private void QueueUploadJsonString(string uriString, string jsonData, int maxAttempts)
    {
        string message = "";
        for (int i = 0; i < maxAttempts; i++)
        {
            var req = (HttpWebRequest)WebRequest.Create(uriString);
            // One second per attempt; with 10 attempts and 500 ms pauses a failing upload takes
            // about 15 seconds before it throws.
            req.Timeout = 1000;
            req.Method = "POST";
            req.ContentType = "application/json";

            bool exceptionCaught = false;
            try
            {
                using (var writer = new StreamWriter(req.GetRequestStream()))
                {
                    writer.Write(jsonData);
                }

                using (var resp = (HttpWebResponse)req.GetResponse())
                {
                    // Get response, possible checking StatusCode == HttpStatusCode.OK
                    string status = resp.StatusCode.ToString();

                    StreamReader reader = new StreamReader(resp.GetResponseStream());
                    string body = reader.ReadToEnd();
                    // Any response without an exception counts as success; the body is read and
                    // discarded.
                    return;
                }
            }
            catch (WebException e)
            {
                message = e.Message;
                exceptionCaught = true;
            }
            catch (IOException e)
            {
                message = e.Message;
                exceptionCaught = true;
            }

            if (exceptionCaught == true)
                System.Threading.Thread.Sleep(500);
        }

        // Only the last attempt's error message is kept.
        throw new Exception(message);
    }

    // Return the position of the pallet id in the local configuration data. 
    // Return -1 for no match
    private int DoesMatchPallet(string palletId)
    {
        for (int i = 0; i < PalletIds.Length; i++)
        {
            // Pallet ids match case-insensitively, and the first match wins when ids repeat.
            if (PalletIds[i].ToLower() == palletId.ToLower())
                return i; // position
        }

        return -1;  // not found
    }

    // find the local end point(s) for this host
    private static IPEndPoint[] GetBroadcastEndPoints()
    {
        List<IPEndPoint> list = new List<IPEndPoint>();

        // get the local ip address
        string myHostName = Dns.GetHostName();
        IPHostEntry myIPHostEntry = Dns.GetHostEntry(myHostName);
        foreach (IPAddress addr in myIPHostEntry.AddressList)
        {
            if (addr.AddressFamily != AddressFamily.InterNetwork)
                continue;

            list.Add(new IPEndPoint(addr, 0));
        }

        return list.ToArray();
    }

    private static bool TryParseUDPResponse(string responseString, out string rackId)
    {
        char[] row_delims = { '\n' };
        string[] rows;

        rows = responseString.Split(row_delims);

        Dictionary<string, string> rxVars = new Dictionary<string, string>();
        foreach (string row in rows)
        {
            char[] column_delims = { '=' };
            string[] columns = row.Split(column_delims);
            // Rows with no '=' or more than one are skipped; a later duplicate key overwrites the
            // earlier one.
            if (columns.Length == 2)
            {
                // The value keeps any trailing '\r', so CRLF replies give a rackID ending in '\r'.
                rxVars[columns[0]] = columns[1];
            }
        }

        if (rxVars.ContainsKey("rackID"))
        {
            rackId = rxVars["rackID"];

            return true;
        }

        rackId = "";

        return false;
    }
    #endregion
}
