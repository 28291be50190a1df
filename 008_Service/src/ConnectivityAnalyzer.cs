/*
 * Builds a graph of controllers from their neighbor tables and grades how well each one can reach
 * the others. Nodes arrive through the constructors or the AddEntry methods. Those drop any node
 * whose table read failed and index the rest by the string form of their address; end devices also
 * form the backbone set. GetConnectivity and GetConnectivityByAddress only read the
 * RequestedConnectivity stored on a node, so AccumulateConnectivities has to run first for them to
 * reflect the graph. That method rewrites the grades through shortest-hop searches over the
 * neighbor entries, which can also leave per-target entries in each start node's Properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Oblania.Generated;

using DiagAlerts = Oblania.Controller.Controller.DiagAlerts;
using NetworkConnectivity = Oblania.Controller.Controller.NetworkConnectivity;

public class ConnectivityAnalyzer
{
    #region Constants
    /// <summary>
    /// Highest link-quality threshold tried by the directional search, which AccumulateConnectivity
    /// lowers one step at a time; the reachability search receives it too, but its link test never
    /// reads the threshold.
    /// </summary>
    const UInt32 maxSpanningTreeCost = 255;
    #endregion Constants

    #region Variables
    /// <summary>
    /// Every node that passed AddNode, in insertion order; AccumulateConnectivities walks it both
    /// to pick backbone nodes and to grade each one.
    /// </summary>
    List<NeighborDevice> activeControllers;
    /// <summary>
    /// Nodes every other node is graded against; AddNode fills it with end devices, or
    /// AccumulateConnectivities fills it with the first non-host nodes when it is empty.
    /// </summary>
    List<NeighborDevice> backboneControllers;
    /// <summary>
    /// Same nodes keyed by Address.ToString(); every MAC string passed to spanningTree or read from
    /// neighbor entries is looked up in this form, and a second node with the same address makes
    /// Dictionary.Add throw.
    /// </summary>
    Dictionary<string, NeighborDevice> controllersDictionary;
    ISwitchTower switcher;
    #endregion Variables



    #region Constructors
    public ConnectivityAnalyzer(ISwitchTower tower)
    {
        switcher = tower;
        activeControllers = new List<NeighborDevice>();
        controllersDictionary = new Dictionary<string, NeighborDevice>();
        backboneControllers = new List<NeighborDevice>();           
    }

    public ConnectivityAnalyzer(ISwitchTower tower, NeighborDevice[] nodes) : this(tower)
    {
        foreach (NeighborDevice node in nodes)
        {
            AddNode(node);
        }
    }

    /// <summary>
    /// Awaits the neighbor table read before AddNode, whose ReadFailed check decides whether the
    /// node enters the graph.
    /// </summary>
    public async Task AddEntryAsync(Device activeController)
    {
        var node = new NeighborDevice(activeController, switcher);
        await node.ReadNeighborTableAsync(switcher, activeController.Status);
        AddNode(node);
    }

    /// <summary>
    /// Same as the Device overload, except that no status object is passed to the table read.
    /// </summary>
    public async Task AddEntryAsync(DeviceChannel currentController)
    {
        NeighborDevice node = new NeighborDevice(currentController, switcher);
        await node.ReadNeighborTableAsync(switcher, null);            
        AddNode(node);
    }

    //Requires info when not using neighbor tables
    public void AddEntry(
        OblaniaEUI64 mac, 
        DiagnosticReadNeighborTableEntryResponsePayload[] neighbors,
        Boolean state, 
        Boolean filterLoaded, 
        Boolean cnnctLoaded, 
        Boolean isBoarded)
    {
        // Builds the node from data the caller already holds, so no neighbor table is read through
        // the switch.
        AddNode(new NeighborDevice(
                mac, 
                neighbors,
                state, 
                filterLoaded, 
                cnnctLoaded, 
                isBoarded)
            );
    }

    /// <summary>
    /// Nodes with ReadFailed set are skipped, so a later GetConnectivity for their address returns
    /// unknown. The dictionary add comes after the list add, so a duplicate address throws with the
    /// node already in activeControllers.
    /// </summary>
    private void AddNode(NeighborDevice newNode)
    {
        if (newNode.ReadFailed) { return; }
        activeControllers.Add(newNode);
        controllersDictionary.Add(newNode.Address.ToString() ,newNode);
        if (newNode.IsEndDevice)
        {
            backboneControllers.Add(newNode);
        }
    }
    #endregion Constructors
    #region Public Methods

    //Internal call to determine the connectivity of a controller given its current location.
    public NetworkConnectivity GetConnectivity(Device PCCBaseline)
    {
        // Rebuilds the EUI-64 from the 64-bit MAC value with BitConverter, whose byte order is the
        // platform's.
        var currentControllerMAC = new OblaniaEUI64(BitConverter.GetBytes(PCCBaseline.Identity.MacValue));

        // An address that is not in the graph flags the device as not detected and reports
        // unknown.
        if(!controllersDictionary.ContainsKey(currentControllerMAC.ToString())){

            PCCBaseline.Status.Alert = DiagAlerts.OblaniaNotDetected;
            return NetworkConnectivity.unknown;
        }

        // A stored node returns its last computed grade; setting the alert does not change the
        // returned value.
        var cNode = controllersDictionary[currentControllerMAC.ToString()];

        if (cNode.ReadFailed)
        {
            PCCBaseline.Status.Alert = DiagAlerts.OblaniaNotDetected;
        }

        return cNode.RequestedConnectivity;
    }

    //Internal call to determine the connectivity of a controller given its MAC address
    //Assumes that the neighbor table has already been retrieved
    //Will not call ReadNeigborTable on this node
    public NetworkConnectivity GetConnectivityByAddress(OblaniaEUI64 currentControllerMAC)
    {
        //Make sure we have a node to retrieve
        if (!controllersDictionary.ContainsKey(currentControllerMAC.ToString()))
        {
            // Unlike GetConnectivity, a missing address sets no alert on any device.
            return NetworkConnectivity.unknown;
        }

        NeighborDevice currentNode = controllersDictionary[currentControllerMAC.ToString()];
        return currentNode.RequestedConnectivity;
    }

    //Internal call to accumulate the connectivity of a specific node given a cost (plus / minus one)
    private NetworkConnectivity AccumulateConnectivity(string mac1, string mac2)
    {
        // Starts at the strictest link-quality threshold and relaxes it by one each pass, tracking
        // the fewest hops seen so far.
        uint accumulatedCost = maxSpanningTreeCost;

        UInt32 lastSpanningTreeCost = uint.MaxValue;
        Boolean returnDefaultIfNoSpanningTree = false;
        do
        {
            // Directional search that accepts only links at or above the current threshold; it
            // returns the hop count, or uint.MaxValue when no path exists.
            uint currentSpanningTreeCost = spanningTree(mac1, mac2, accumulatedCost, LinkMode.Directional);
            if (currentSpanningTreeCost < lastSpanningTreeCost)
            {
                lastSpanningTreeCost = currentSpanningTreeCost;
                Boolean stop = false;
                // A new best hop count stops the search only if it was found at a high enough
                // threshold: one hop at 100 or more, two at 180, three at 215, four at 254. For
                // example, a first path of three hops found at threshold 230 stops at once and
                // yields unlikely. A two-hop path first found at 150 keeps the loop relaxing.
                switch (lastSpanningTreeCost)
                {
                    case 1: stop = (accumulatedCost >= 100);
                        break;
                    case 2: stop = (accumulatedCost >= 180);
                        break;
                    case 3: stop = (accumulatedCost >= 215);
                        break;
                    case 4: stop = (accumulatedCost >= 254);
                        break;
                    default:
                        stop = false;
                        break;
                }
                if (stop)
                {
                    returnDefaultIfNoSpanningTree = true;
                    break;
                }
            }
            // The loop also ends once a one-hop path exists, even below threshold 100, or when the
            // threshold reaches zero; without a qualifying stop the result is unusable, as for a
            // single hop first seen at 90.
            accumulatedCost--;
        } while (lastSpanningTreeCost > 1 && accumulatedCost > 0);

        if (!returnDefaultIfNoSpanningTree)
        {
            return NetworkConnectivity.unusable;
        }
        else
        {
            return NetworkConnectivity.unlikely;
        }
        
    }

    //Internal call to accumulate the connectivity on a general hop count between two nodes
    private NetworkConnectivity AccumulateConnectivityHopOnly(string mac1, string mac2)
    {
        // Reachability mode accepts only links both ends confirm; any finite hop count is reported
        // as unlikely and uint.MaxValue as unusable.
        uint hopCount = spanningTree(mac1, mac2, maxSpanningTreeCost, LinkMode.Reachability);
        if (hopCount == uint.MaxValue)
        {
            return NetworkConnectivity.unusable;
        }
        
        return NetworkConnectivity.unlikely;
    }

    /// <summary>
    /// Grades the pair in both directions and combines them. Forward unusable gives unusable
    /// whatever the reverse; otherwise a reverse result of unlikely, which here means reachable,
    /// gives likely. With the reachability helpers, both directions reachable yields likely and
    /// only the forward one yields unlikely.
    /// </summary>
    private NetworkConnectivity AccumulateConnectivity(string mac1, string mac2, LinkMode alg)
    {
        NetworkConnectivity mac1Connectivity;
        NetworkConnectivity mac2Connectivity;

        if(alg == LinkMode.Directional){

            mac1Connectivity = AccumulateConnectivity(mac1, mac2);
            mac2Connectivity = AccumulateConnectivity(mac2, mac1);

        } else if (alg == LinkMode.Reachability) {
            mac1Connectivity = AccumulateConnectivityHopOnly(mac1, mac2);
            mac2Connectivity = AccumulateConnectivityHopOnly(mac2, mac1);
        }
        else
        {
            // Learning is not a grading mode and yields unknown.
            return NetworkConnectivity.unknown;
        }

        if (mac1Connectivity == NetworkConnectivity.unusable)
            return NetworkConnectivity.unusable;
        else if (mac2Connectivity == NetworkConnectivity.unlikely)
            return NetworkConnectivity.likely;
        else
            return NetworkConnectivity.unlikely;


    }

    public void AccumulateConnectivities(){

        bool clearBackboneControllers = false;

        // Without end devices, the first non-host nodes in insertion order become the backbone, (n
        // + 2) / 3 of them, so 7 nodes give 3; with one node or none, nothing is chosen.
        if(backboneControllers.Count == 0) {
            if(activeControllers.Count > 1)
            {
                UInt32 desiredBackboneControllers = ((UInt32)activeControllers.Count + 2) / 3;

                foreach(NeighborDevice node in activeControllers){

                    if (node.IsHost == false)
                    {
                        backboneControllers.Add(node);
                        if ((UInt32)backboneControllers.Count == desiredBackboneControllers) { break; }
                    }
                }
            }
        }

        // Hosts and nodes whose read failed keep whatever RequestedConnectivity they had.
        foreach (NeighborDevice node in activeControllers) {
            if(node.IsHost == false && node.ReadFailed == false) {

                // Resets RequestedConnectivity, which the backbone loop below lowers and which is
                // the value GetConnectivity returns.
                node.RequestedConnectivity = NetworkConnectivity.likely;

                foreach (NeighborDevice spanNode in backboneControllers) {
                    // Comparing AddressText keeps a node from being graded against itself.
                    if ((spanNode.IsHost == false) && (false == node.AddressText.Equals(spanNode.AddressText)))
                    {
                        // Each backbone pair can only lower the grade, so a single backbone node
                        // unreachable in the forward direction makes the node unusable.
                        node.RequestedConnectivity = AbsoluteMinimum(
                                                    node.RequestedConnectivity,
                                                    AccumulateConnectivity(
                                                        node.Address.ToString(),
                                                        spanNode.Address.ToString(),
                                                        LinkMode.Reachability));

                        // This Learning run rewrites the node's Properties entry for the backbone
                        // address: it stores the node's own address when the backbone node is
                        // unreachable, and otherwise may store a node that every route passes
                        // through. The orphan count below reads these entries.
                        spanningTree(node.Address.ToString(), spanNode.Address.ToString(), 150, LinkMode.Learning);
                    }
                }

            }
        }
        // Number of other nodes. With 10 active nodes this is 9, giving thresholds 6 and 3 below:
        // 7 or more orphans is unusable, 4 to 6 unlikely, 3 or fewer likely.
        uint numberActiveControllers = (UInt32)activeControllers.Count() - 1;
        foreach (NeighborDevice backboneSpanNode in backboneControllers) {

            //Count orphans
            int orphanCount = 0;
            foreach (NeighborDevice Node in activeControllers) {

                // Only a node whose Properties entry for this backbone node is the unreachable
                // marker (the node itself) is counted.
                if (Node.Properties.ContainsKey(backboneSpanNode.Address.ToString()) &&
                    Node.Address.ToString().Equals(Node.Properties[backboneSpanNode.Address.ToString()]))
                {
                    orphanCount++;
                }
            }
            uint greenThreshold = ((2 * numberActiveControllers) / 3);
            uint yellowThreshold = numberActiveControllers / 3;
            // This grade replaces whatever the pairwise loop above gave a backbone node.
            if (orphanCount > greenThreshold)
            {
                backboneSpanNode.RequestedConnectivity = NetworkConnectivity.unusable;
            }
            else if (orphanCount > yellowThreshold)
            {
                backboneSpanNode.RequestedConnectivity = NetworkConnectivity.unlikely;
            }
            else
            {
                backboneSpanNode.RequestedConnectivity = NetworkConnectivity.likely;
            }

            backboneSpanNode.ApplyReport("Backbone Node connectivity is " + backboneSpanNode.RequestedConnectivity +
                                                "And orphan count is " + orphanCount + ".");

            
        }

        if (clearBackboneControllers == true) {
            backboneControllers.Clear();
        }



    }



    /// <summary>
    /// Shortest-hop search from macStart in which every accepted link costs one; both MACs must be
    /// dictionary keys or the indexer throws. It returns the hop count to macEnd, or uint.MaxValue
    /// when macEnd is unreachable.
    /// </summary>
    uint spanningTree(string macStart, string macEnd, uint rssiProtect, LinkMode alg)
    {
        HashSet<NeighborDevice> span = new HashSet<NeighborDevice>();
        Dictionary<string, uint> routingCosts = new Dictionary<string, uint>();

        foreach (String key in controllersDictionary.Keys)
        {
            // Learning clears every node's recorded paths first, so the walk-back below sees only
            // this run's routes.
            if (alg == LinkMode.Learning)
            {
                controllersDictionary[key].ClearRecentPaths();
            }
            //Just have a dictionary populated with MACs and uint.MaxValue (with one MAC being equal to zeros)
            if (key.Equals(macStart))
            {
                routingCosts[key] = 0;
            }
            else
            {
                routingCosts[key] = uint.MaxValue;
            }
        }

        //Greedy algorithm
        //At each node we evalutate all neighbors to find the one with the lowest cost to connect
        //We then mark that node as the current node

        String currentMAC = macStart;

        NeighborDevice currentNode = controllersDictionary[macStart];
        span.Add(currentNode);

        // Directional mode stops once macEnd is settled; the other modes settle every reachable
        // node and end only through the break below.
        while (span.Contains(controllersDictionary[macEnd]) == false || alg != LinkMode.Directional)
        {
            foreach (DiagnosticReadNeighborTableEntryResponsePayload entry in currentNode.NeighborEntries)
            {
                
                    if (controllersDictionary.ContainsKey(entry.mac.ToString()) == false)
                      { continue; }

                    //Trying to expand on a MAC that was never added due to failure
                    NeighborDevice neighborNode = controllersDictionary[entry.mac.ToString()];
                    // Settled nodes and hosts are never relaxed, so routes never pass through a
                    // host.
                    if (span.Contains(neighborNode) == false && neighborNode.IsHost != true)
                    {
                        //Look at all the neighbors of the current node
                        //Find the one with the lowest cost that has not already been touched

                        Boolean acceptable;
                        if (alg == LinkMode.Directional)
                        {
                            // Directional mode judges the link only by the quality the current
                            // node reports.
                            acceptable = (entry.lqi >= rssiProtect);
                        }
                        else {

                            
                            // The other modes need a fresh (age up to 4), strong (lqi 85 or more),
                            // costed link seen from the current node, and the neighbor must list
                            // the current node back with age up to 6 and a nonzero outCost.
                            var linkA = entry.age <= 4;
                            var linkB = entry.lqi >= 85;
                            var linkC = entry.outCost != 0;

                            var linkD = false;
                            foreach (DiagnosticReadNeighborTableEntryResponsePayload innerEntry in neighborNode.NeighborEntries)
                            {
                                if(innerEntry.mac.ToString().Equals(currentMAC) &&
                                    innerEntry.age <= 6 &&
                                    innerEntry.outCost != 0)
                                {
                                    linkD = true;
                                    break;
                                }
                            }
                            acceptable =  (linkA && linkB && linkC && linkD);
                        }

                        if (acceptable)
                        {
                            // Cannot overflow, because a node is settled only with a finite cost.
                            UInt32 cost = routingCosts[currentMAC] + 1;
                            //Pick the best path (min cost) from current node
                            if (cost <= routingCosts[entry.mac.ToString()])
                            {
                                if (alg == LinkMode.Learning)
                                {
                                    // Equal costs also pass the check above, so a node reached by
                                    // two shortest routes records both predecessors.
                                    neighborNode.RecordPath(currentMAC, cost);
                                }
                                routingCosts[entry.mac.ToString()] = cost;
                            }
                        }

                    }
                
            }

            //Find the next lowest cost and make that the current node
            String lowestCostMAC = null;
            // Picks the unsettled node with the smallest finite cost; nodes still at uint.MaxValue
            // are never picked, so an empty frontier leaves lowestCostMAC null.
            UInt32 lowestCost = UInt32.MaxValue;
            foreach (string conControllerMAC in routingCosts.Keys)
            {
                if ((routingCosts[conControllerMAC] < lowestCost) &&
                        (span.Contains(controllersDictionary[conControllerMAC]) == false))
                {
                    lowestCostMAC = conControllerMAC;
                    lowestCost = routingCosts[conControllerMAC];
                }
            }

            //Abort on failure (no neighbors for any nodes)
            if (lowestCostMAC == null) { break; }

            currentMAC = lowestCostMAC;
            currentNode = controllersDictionary[lowestCostMAC];
            span.Add(currentNode);
        }

        // When macEnd is unreachable in Learning mode, macStart stores its own address under
        // macEnd, the marker that AccumulateConnectivities counts as an orphan.
        if (routingCosts[macEnd] == UInt32.MaxValue)
        {
            if (alg == LinkMode.Learning)
            {
                controllersDictionary[macStart].Properties[macEnd] = macStart;
            }
        }
        else{
            if (alg == LinkMode.Learning) {
                //Reconstruct the path
                Dictionary<uint, uint> routeCheck = new Dictionary<uint, uint>();
                List<string> exploreNeighbors = new List<string>();
                exploreNeighbors.Add(macEnd);
                // Walks back from macEnd through the recorded predecessors, counting in routeCheck
                // how many path nodes sit at each hop cost. A node reached through several paths
                // is counted and queued only once.
                HashSet<string> countedFriends = new HashSet<string>();
                while (exploreNeighbors.Count != 0) {

                    string currentController = exploreNeighbors[0];
                    currentNode = controllersDictionary[currentController];
                    exploreNeighbors.RemoveAt(0);
                    // macStart is the root of every route, so it is neither reported nor expanded.
                    if(currentController == macStart){
                        continue;
                    }

                    currentNode.ApplyReport(controllersDictionary[macStart].AddressText +
                                                " route cost is " + routingCosts[currentController] + ".");

                    foreach(string pFriend in currentNode.GetRecentNames())
                    {
                        if (pFriend == macStart) { continue; }
                        if (!countedFriends.Add(pFriend)) { continue; }
                        NeighborDevice friendControllerNode = controllersDictionary[pFriend];
                        currentNode.ApplyReport(friendControllerNode.AddressText + " is worse than me. Ignoring.");
                        // Each node reached on the walk is marked pending and counted at its hop
                        // cost.
                        friendControllerNode.IsPending = true;
                        if (!routeCheck.ContainsKey(routingCosts[pFriend]))
                        {
                            routeCheck.Add(routingCosts[pFriend], 0);
                        }
                        routeCheck[routingCosts[pFriend]] += 1;
                        exploreNeighbors.Add(pFriend);
                    }
                    currentNode.ApplyReport("Finished investigating route costs");
                }

                // A hop cost held by exactly one pending node marks a node that every walked route
                // passes through; the one with the highest cost becomes macStart's Properties
                // entry for macEnd. Example with nothing else pending: route S-A-C-E gives A cost
                // 1 and C cost 2, both unique, so the entry is C and SampleTime is 1. If E's names
                // are A and B, both at cost 1, the entry is left unchanged and SampleTime is 2.
                uint maxRouteCost = 0;
                uint minOccurances = uint.MaxValue;

                foreach (NeighborDevice node in controllersDictionary.Values)
                {
                    String currentNodeMac = node.Address.ToString();
                    if (node.IsPending && 
                        routingCosts.ContainsKey(node.Address.ToString()) &&
                            currentNodeMac != macStart)
                    {
                        if ((routeCheck[routingCosts[currentNodeMac]] == 1) && 
                            (routingCosts[currentNodeMac] > maxRouteCost))
                        {
                            if (controllersDictionary[macStart].Properties.ContainsKey(macEnd) == false)
                            {
                                controllersDictionary[macStart].Properties.Add(
                                    macEnd, 
                                    node.Address.ToString());
                            }
                            else
                            {
                                controllersDictionary[macStart].Properties[macEnd] =
                                    node.Address.ToString();
                            }
                            maxRouteCost = routingCosts[currentNodeMac];
                        }

                        if (routeCheck[routingCosts[currentNodeMac]] < minOccurances)
                        {
                            minOccurances = routeCheck[routingCosts[currentNodeMac]];
                        }
                    }
                }

                // SampleTime gets the smallest per-cost count among pending nodes, or
                // uint.MaxValue when no node is pending.
                controllersDictionary[macStart].SampleTime = minOccurances;
            }
        }

        return routingCosts[macEnd];
    }

    /// <summary>
    /// Reads the first eight bytes of the EUI as a UInt64 in platform byte order and formats it as
    /// uppercase hex without leading zeros; BitConverter throws if the array holds fewer than eight
    /// bytes.
    /// </summary>
    public static String getStringMac(OblaniaEUI64 eui)
    {
        return BitConverter.ToUInt64(eui.value, 0).ToString("X");
    }


    //Absolute minimum of connectivity
    static NetworkConnectivity AbsoluteMinimum(NetworkConnectivity currentStatus, NetworkConnectivity cost) {

        //Not usable in either direction
        if (currentStatus == NetworkConnectivity.unusable ||
                cost == NetworkConnectivity.unusable) {
            return NetworkConnectivity.unusable;
        }
        //Not likely in either direction
        else if (currentStatus == NetworkConnectivity.unlikely || 
                cost == NetworkConnectivity.unlikely){
            return NetworkConnectivity.unlikely;
        }
        //Full connectivity
        else{
            // Also reached when either side is unknown, so unknown paired with likely gives
            // likely.
            return NetworkConnectivity.likely;
        }
    }

    #endregion Public Methods

    /// <summary>
    /// Selects how spanningTree judges links and what it leaves behind. Directional uses the
    /// threshold and stops at the target; Learning uses the two-sided link test and records routes
    /// into node state; Reachability uses the same test without side effects.
    /// </summary>
    private enum LinkMode
    {
        Directional = 0,
        Learning = 1,
        Reachability = 2
    }
}
