using Oblania.Data.Entities;
using Oblania.Generated;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Oblania.Controller.Controller;

/// <summary>
/// Defines a mesh for one network. Contains nodes and determines network connectivity results for them.
/// </summary>
public class NetworkTopology
{
    /// <summary>
    /// This is the starting link quality for ByLinkQuality searches. Other modes receive it but do
    /// not use it.
    /// </summary>
    private const uint maxPingOffset = 255;

    // The controller through which the nodes will be queried.
    private DeviceController coordinator;

    // The list of nodes within the mesh.
    private List<NetworkNode> nodes;

    // The nodes against which the other nodes are tested.
    private List<NetworkNode> coordContacts;

    // A map used to verify a device's connectivity result by its Mac Address.
    private Dictionary<string, NetworkNode> nodeMap;

    public NetworkTopology(DeviceController controller) {
        this.coordinator = controller;
        this.nodes = new List<NetworkNode>();
        this.nodeMap = new Dictionary<string, NetworkNode>();
        this.coordContacts = new List<NetworkNode>();
    }

    public NetworkTopology(DeviceController controller, NetworkNode[] nodes) : this(controller)
    {
        foreach (NetworkNode n in nodes)
        {
            this.addNode(n);
        }
    }

    /// <summary>
    /// Add the device into the mesh as a node
    /// </summary>
    /// <param name="device">The device to add</param>
    public async Task AddDeviceAsync(Device device)
    {
        NetworkNode node = new NetworkNode(device, this.coordinator);
        await node.getNeighborsAsync(this.coordinator, device.Diagnostics);

        this.addNode(node);
    }

    /// <summary>
    /// Add the device into the mesh as a node
    /// </summary>
    /// <param name="device">The address record of the device to add</param>
    public async Task AddDeviceAsync(DeviceAddress device)
    {
        NetworkNode node = new NetworkNode(device, this.coordinator);
        await node.getNeighborsAsync(this.coordinator, null);

        this.addNode(node);
    }

    // To create initial nodes programmatically
    public void addNode(OblaniaEUI64 address, DiagnosticReadNeighborTableEntryResponsePayload[] neighborTableValues, bool isRouter, bool isDongle, bool isRepeater, bool isPowered)
    {
        this.addNode(new NetworkNode(address, neighborTableValues, isRouter, isDongle, isRepeater, isPowered));
    }

    private void addNode(NetworkNode node)
    {
        // Failed nodes are kept out of both the list and the map. GetConnectivity therefore
        // reports them as not in the mesh and sets ContactFailure.
        if (node.HasFailed) // Will not count failed nodes
        {
            return;
        }

        this.nodes.Add(node);
        // Dictionary.Add throws if a node with the same address is added twice.
        this.nodeMap.Add(FormatAddress(node.Address), node);

        // Routers become contact nodes automatically. The fallback choice in UpdateConnectivity is
        // used only when there are none.
        if (node.IsRouter)
        {
            this.coordContacts.Add(node);
        }
    }

    /// <summary>
    /// Determines connectivity ability of a device relative to the network.
    /// </summary>
    /// <param name="device">The device whose connectivity is being determined</param>
    /// <returns>Connectivity ability of the device as an Enum value</returns>
    public NetworkConnectivity GetConnectivity(Device device)
    {
        OblaniaEUI64 dev = new OblaniaEUI64(BitConverter.GetBytes(device.ParentZigBeeDevice.LongAddress));

        if (!this.nodeMap.ContainsKey(FormatAddress(dev))) // The device is not part of the mesh.
        {
            device.Diagnostics.Alert = DiagAlerts.CantCommunicate;
            return NetworkConnectivity.Unknown;
        }
        else
        {
            NetworkNode node = this.nodeMap[FormatAddress(dev)]; // Get the node object from the map
            if (node.HasFailed)
            {
                device.Diagnostics.Alert = DiagAlerts.CantCommunicate;
            }
            return node.Connectivity; // return the combined result
        }
    }

    /// <summary>
    /// Determines connectivity when only knowing the mac address
    /// </summary>
    /// <param name="node">The address of the node</param>
    /// <returns>Connectivity ability of the node</returns>
    public NetworkConnectivity GetConnectivityByAddress(OblaniaEUI64 node)
    {
        if (!this.nodeMap.ContainsKey(FormatAddress(node))) // The node is not part of the mesh.
        {
            return NetworkConnectivity.Unknown;
        }
        else
        {
            return nodeMap[FormatAddress(node)].Connectivity; // return the combined result
        }
    }

    /// <summary>
    /// Search a path between a source node and a destination node while lowering the required link quality from the maximum.
    /// </summary>
    /// <param name="src">The PING source address</param>
    /// <param name="dst">The PING destination address</param>
    /// <returns>
    ///     Good if the hop count reaches its threshold for the link quality used
    ///     Firewall otherwise
    ///</returns>
    private NetworkConnectivity getPING(string src, string dst)
    {
        // The link quality starts at the maximum and drops by one per step, so the first level at
        // which a hop count is accepted is the highest that works.
        uint PINGEnergy = maxPingOffset;
        uint shortestHopCount = uint.MaxValue; // The number of hops needed to ping from a node to another.
        bool hitThreshold = false; // If we hit a threshold, which is the point at which the PING results change

        do
        {
            uint hops = this.getPINGHelper(src, dst, PINGEnergy, RouteSearchMode.ByLinkQuality); // Find the number of hops
            
            // An unreachable search returns uint.MaxValue, which never counts as an improvement.
            // The threshold is checked only when the hop count shrinks.
            if (hops < shortestHopCount) // The number of hops was different
            {
                shortestHopCount = hops; // Save the hop number 
                bool success = false;

                // Example: if a 2-hop path first appears at link quality 200, then 200 >= 180 and
                // the result is Good. If it first appears at 170, the result depends on later,
                // shorter paths. Five or more hops never succeed.
                switch (shortestHopCount) // The link quality needed depends on the hop count
                {
                    case 1:
                        success = PINGEnergy >= 100;
                        break;

                    case 2:
                        success = PINGEnergy >= 180;
                        break;

                    case 3:
                        success = PINGEnergy >= 215;
                        break;

                    case 4:
                        success = PINGEnergy >= 254;
                        break;

                    default:
                        success = false;
                        break;
                }

                if (success)
                {
                    hitThreshold = true;
                    break;
                }
            }

            PINGEnergy--;
        }

        // Decrement the PING Energy from the maximum possible value until we have exhausted all options
        while (shortestHopCount > 1 && PINGEnergy > 0);

        if (!hitThreshold)
        {
            return NetworkConnectivity.Firewall;
        }
        else
        {
            return NetworkConnectivity.Good;
        }
    }

    /// <summary>
    /// Get if a path exists between two nodes over symmetric neighbor links.
    /// </summary>
    /// <param name="src">The PING source address</param>
    /// <param name="dst">The PING destination address</param>
    /// <returns>
    ///     Good if a path exists.
    ///     Firewall if no path exists.
    ///</returns>
    private NetworkConnectivity getPTC(string src, string dst)
    {
        // Reachability ignores the link quality argument and uses the fixed symmetric-link rules
        // in getPINGHelper.
        uint results = this.getPINGHelper(src, dst, maxPingOffset, RouteSearchMode.Reachability);

        if (results != uint.MaxValue) // If the search can make it from the source to the destination
        {
            return NetworkConnectivity.Good;
        }
        else
        {
            return NetworkConnectivity.Firewall;
        }
    }

    /// <summary>
    /// Get whether or not two devices have a connection in both directions.
    /// </summary>
    /// <param name="src">The PING source device macAddress</param>
    /// <param name="dst">The PING destination device macAddress</param>
    /// <param name="mode">The goal of the PING</param>
    /// <returns>The level of network connectivity resulting from the search.</returns>
    private NetworkConnectivity getPINGSearch(string src, string dst, RouteSearchMode mode)
    {
        NetworkConnectivity result1, result2;

        if (mode == RouteSearchMode.ByLinkQuality)
        {
            result1 = this.getPING(src, dst);
            result2 = this.getPING(dst, src);
        }
        else if (mode == RouteSearchMode.Reachability)
        {
            result1 = this.getPTC(src, dst);
            result2 = this.getPTC(dst, src);
        }
        else
        {
            return NetworkConnectivity.Unknown;
        }

        // Forward failure alone gives Firewall. Both directions working gives Perfect, and only
        // the forward direction working gives Good.
        if (result1 == NetworkConnectivity.Firewall) // No connection from the source to the destination
        {
            return NetworkConnectivity.Firewall;
        }
        else if (result2 == NetworkConnectivity.Good)
        {
            return NetworkConnectivity.Perfect;
        }
        else
        {
            return NetworkConnectivity.Good;
        }
    }

    // Determine the connectivity of every node against the contact nodes
    public void UpdateConnectivity()
    {
        int coordContactsCount;

        // With no routers, the first ceil(n/3) non-dongle nodes become contacts. For example, 7
        // nodes give 3 contacts. These stay in the list for later calls.
        if (this.coordContacts.Count == 0 && this.nodes.Count > 1)
        {
            coordContactsCount = (int)Math.Ceiling(((double)this.nodes.Count) / 3);

            foreach (NetworkNode node in this.nodes)
            {
                if (!node.IsDongle)
                {
                    this.coordContacts.Add(node);

                    if (this.coordContacts.Count == coordContactsCount)
                    {
                        break;
                    }
                }
            }
        }

        foreach (NetworkNode node in this.nodes)
        {
            if (!node.IsDongle && !node.HasFailed)
            {
                node.PartialConnectivity = NetworkConnectivity.Perfect;

                foreach (NetworkNode contact in this.coordContacts)
                {
                    if (!contact.IsDongle && !node.AddressHex.Equals(contact.AddressHex))
                    {
                        // Results only ever get worse across contacts and calls. The initial
                        // Unknown acts as neutral, since combineResults(Unknown, Perfect) gives
                        // Perfect.
                        node.Connectivity = combineResults(
                            node.Connectivity,
                            this.getPINGSearch(FormatAddress(node.Address), FormatAddress(contact.Address), RouteSearchMode.Reachability)
                        );

                        // Record the paths between the node and the contact
                        this.getPINGHelper(FormatAddress(node.Address), FormatAddress(contact.Address), 150, RouteSearchMode.RecordPaths);
                    }
                }
            }
        }

        int nodesToCheck = (this.nodes.Count-1);

        // Rate each contact by the number of nodes whose routes pass through it.
        foreach (NetworkNode contact in this.coordContacts)
        {
            int count = 0;
            foreach (NetworkNode one in this.nodes)
            {
                if (one.RelayRoutes.ContainsKey(FormatAddress(contact.Address)))
                {
                    count++;
                }
            }

            // Integer division is used. For example, with 10 nodes, nodesToCheck = 9, so more than
            // 6 relaying nodes gives Firewall and more than 3 gives Good.
            int firewallThreshold = 2*nodesToCheck/3; // 2/3
            int goodThreshold = nodesToCheck/3;

            // The contact ratings overwrite the combined results that the loop above computed for
            // the same contacts.
            if (count > firewallThreshold)
            {
                contact.Connectivity = NetworkConnectivity.Firewall;
            }
            else if (count > goodThreshold)
            {
                contact.Connectivity = NetworkConnectivity.Good;
            }
            else
            {
                contact.Connectivity = NetworkConnectivity.Perfect;
            }

            contact.addTrace($"> Set to {contact.Connectivity.ToString()} because {count} distant nodes");
        }
    }

    private uint getPINGHelper(string srcMAC, string dstMAC, uint maxPingEnergy, RouteSearchMode mode)
    {
        // Breadth-style shortest path where every link costs one hop. Both srcMAC and dstMAC must
        // be keys of nodeMap, or the lookups throw.
        HashSet<NetworkNode> visited = new HashSet<NetworkNode>();

        // Dijkstra's Algorithm
        Dictionary<string, uint> hopCounts = new Dictionary<string, uint>();
        foreach (string m in nodeMap.Keys)
        {
            if (mode == RouteSearchMode.RecordPaths)
            {
                this.nodeMap[m].clearDownstreamNodes();
            }
            
            if (m.Equals(srcMAC))
            {
                hopCounts[m] = 0;
            }
            else
            {
                hopCounts[m] = uint.MaxValue;
            }
        }

        string current = srcMAC;
        NetworkNode currentNode = this.nodeMap[srcMAC];
        visited.Add(currentNode);

        // Only ByLinkQuality stops once the destination is visited. The other modes explore every
        // node that can be reached, so their hop counts cover the whole mesh.
        while (!visited.Contains(nodeMap[dstMAC]) || mode != RouteSearchMode.ByLinkQuality) // If we haven't hit the destination:
        {
            foreach (DiagnosticReadNeighborTableEntryResponsePayload neighbor in currentNode.NeighborEntries)
            {
                if (this.nodeMap.ContainsKey(FormatAddress(neighbor.mac)))
                {
                    NetworkNode neighborNode = this.nodeMap[FormatAddress(neighbor.mac)];
                    // Dongles are never entered, so no path passes through a dongle.
                    if (!visited.Contains(neighborNode) && !neighborNode.IsDongle)
                    {
                        bool add = false;
                        if (mode == RouteSearchMode.ByLinkQuality) // The link quality alone decides
                        {
                            add = neighbor.lqi >= maxPingEnergy;
                        }
                        else if (mode == RouteSearchMode.Reachability || mode == RouteSearchMode.RecordPaths) // The link has to work in both directions
                        {
                            // A link counts only if both sides list each other. This side must be
                            // seen within age 4 with lqi >= 85 and a nonzero out cost. The
                            // neighbor must have seen this node within age 6 with a nonzero out
                            // cost.
                            bool reachable = neighbor.age <= 4;
                            bool goodLQI = neighbor.lqi >= 85;
                            bool hasOutCost = neighbor.outCost != 0; // The device has some cost of transmitting to the neighbor.

                            bool isNeighbor = false; // Safe assumption until proven otherwise

                            foreach (DiagnosticReadNeighborTableEntryResponsePayload value in neighborNode.NeighborEntries) // Loop through the neighbor's neighbor table
                            {
                                if (FormatAddress(value.mac).Equals(current) && value.age <= 6) // The current node has to have been seen recently by its neighbor.
                                {
                                    if (value.outCost != 0) // If the neighbor has some cost for transmitting back to this device, then assume that the link is symmetric.
                                    {
                                        isNeighbor = true;
                                        break;
                                    }
                                }
                            }

                            // Requirements for the neighbor link quality
                            if (reachable && goodLQI && hasOutCost && isNeighbor)
                            {
                                add = true;
                            }
                        }

                        if (add)
                        {
                            uint count = hopCounts[current] + 1;
                            // Using <= rather than < records every predecessor at an equal
                            // distance, not only the first one found.
                            if (count <= hopCounts[FormatAddress(neighbor.mac)])
                            {
                                if (mode == RouteSearchMode.RecordPaths)
                                {
                                    neighborNode.addDownstreamNode(current, count);
                                }
                                hopCounts[FormatAddress(neighbor.mac)] = count;
                            }
                        }
                    }
                }
            }

            uint lowestHopCount = uint.MaxValue;
            string next = null;

            // A linear scan per step makes the search quadratic in the node count.
            foreach (string neighbor in hopCounts.Keys) // Select the unvisited node with the lowest hop count.
            {
                if (hopCounts[neighbor] < lowestHopCount && !visited.Contains(this.nodeMap[neighbor]))
                {
                    next = neighbor;
                    lowestHopCount = hopCounts[neighbor];
                }
            }

            // Exit condition: no more nodes can be reached
            if (next == null)
            {
                break;
            }

            current = next;
            currentNode = this.nodeMap[next];
            visited.Add(currentNode);
        }

        // An unreachable destination in RecordPaths mode maps the destination to the source itself
        // as relay.
        if (hopCounts[dstMAC] == uint.MaxValue || mode != RouteSearchMode.RecordPaths) 
        {
            if (mode == RouteSearchMode.RecordPaths)
            {
                this.nodeMap[srcMAC].RelayRoutes[dstMAC] = srcMAC;
            }
            return hopCounts[dstMAC];
        }
        else
        {
            Dictionary<uint, uint> hopCountHistogram = new Dictionary<uint, uint>();
            uint maxDescendentsFound = 0;
            uint furthestDistance = uint.MaxValue;

            List<string> path = new List<string>();
            path.Add(dstMAC);

            // This walks back from the destination through the recorded predecessors and counts
            // the nodes found at each hop distance.
            while (path.Count != 0)
            {
                current = path[0];
                currentNode = this.nodeMap[current];
                path.RemoveAt(0);

                if (current == srcMAC)
                {
                    continue;
                }
                
                currentNode.addTrace(this.nodeMap[srcMAC].AddressHex + "(" + hopCounts[current] + ")<");
                foreach (string downstreamNode in currentNode.getDownstreamNodes())
                {
                    if (downstreamNode == srcMAC)
                    {
                        continue;
                    }

                    NetworkNode downstreamMMNode = this.nodeMap[downstreamNode];
                    currentNode.addTrace(downstreamMMNode.AddressHex + ",");

                    if (downstreamMMNode.Visited)
                    {
                        continue;
                    }

                    downstreamMMNode.Visited = true;

                    if (!hopCountHistogram.ContainsKey(hopCounts[downstreamNode]))
                    {
                        hopCountHistogram.Add(hopCounts[downstreamNode], 0);
                    }

                    hopCountHistogram[hopCounts[downstreamNode]]++;

                    path.Add(downstreamNode); // Add the node mac address
                }

                currentNode.addTrace(">");
            }

            foreach (NetworkNode node in this.nodeMap.Values)
            {

                string testKey = FormatAddress(node.Address);

                // Only nodes on a recorded path, other than the source
                if (node.Visited != true || hopCounts.ContainsKey(FormatAddress(node.Address)) != true || testKey == srcMAC)
                {
                    continue;
                }
                else if (hopCountHistogram[hopCounts[testKey]] == 1) // A single device at this distance (possible bottleneck device)
                {
                    if (hopCounts[testKey] > maxDescendentsFound) // The furthest such device found thus far
                    {
                        if (!this.nodeMap[srcMAC].RelayRoutes.ContainsKey(dstMAC))
                        {
                            this.nodeMap[srcMAC].RelayRoutes.Add(dstMAC, FormatAddress(node.Address));
                        } else
                        {
                            this.nodeMap[srcMAC].RelayRoutes[dstMAC] = FormatAddress(node.Address);
                        }

                        maxDescendentsFound = hopCounts[testKey];
                    }
                }

                // HopDistance ends up as the smallest node count at any one distance, not as a hop
                // count.
                if (hopCountHistogram[hopCounts[testKey]] < furthestDistance)
                {
                    furthestDistance = hopCountHistogram[hopCounts[testKey]];
                }
                
            }

            this.nodeMap[srcMAC].HopDistance = furthestDistance;

            // Return results
            return hopCounts[dstMAC];
        }
    }

    public static string FormatAddress(OblaniaEUI64 address)
    {
        // This produces the same text format as NetworkNode.AddressHex.
        return BitConverter.ToUInt64(address.value, 0).ToString("X");
    }

    // Combine two results into the lowest level of connectivity
    private static NetworkConnectivity combineResults(NetworkConnectivity prev, NetworkConnectivity next)
    {
        // Firewall outranks Good, which outranks everything else. Unknown and Perfect both combine
        // to Perfect.
        if (prev == NetworkConnectivity.Firewall || next == NetworkConnectivity.Firewall)
        {
            return NetworkConnectivity.Firewall;
        }
        else if (prev == NetworkConnectivity.Good || next == NetworkConnectivity.Good)
        {
            return NetworkConnectivity.Good;
        }
        else
        {
            return NetworkConnectivity.Perfect;
        }
    }

    private enum RouteSearchMode
    {
        ByLinkQuality = 0, // Links are taken by their link quality alone
        RecordPaths = 1, // Links have to work in both directions; the paths found are recorded
        Reachability = 2 // Links have to work in both directions
    }
}
