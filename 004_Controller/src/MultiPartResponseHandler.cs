/*
 * Reassembles a response split into numbered segments into one byte buffer, then turns it into an
 * EntryCollection and files the ping responses it holds by address. The first segment to be stored
 * sets the buffer size and the segment count, and later segments are copied at their own offsets.
 * Once every segment ID from zero to the count minus one has arrived, the buffer is inflated if
 * possible, deserialized, and completion is marked. The Fetch methods then build a handler for one
 * address and replay the stored commands for it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using Oblania.Controller.Response;
using Oblania.Generated;

public class MultiPartResponseHandler : GenericMultiPartResponseHandler
{
    private byte[] responseBytes;
    private int responsesReceived;
    /// <summary>
    /// Holds the IDs of segments copied so far. MissingParts checks against this list, so a
    /// repeated ID never stands in for a missing one.
    /// </summary>
    private List<ushort> responsesReceivedIDs;
    private int responsesNeeded;
    public int TotalParts { get {return this.responsesNeeded; } }
    public EntryCollection Entries;
    /// <summary>
    /// Stores commands keyed by getKeyFromAddress, with several per address kept in arrival order.
    /// </summary>
    private Dictionary<long, List<PublishCommand>> pingResponses;

    public MultiPartResponseHandler()
    {
        this.responsesReceived = 0;
        this.responsesNeeded = 0;
        this.responsesReceivedIDs = new List<ushort>();
        this.Entries = new EntryCollection();
        this.pingResponses = new Dictionary<long, List<PublishCommand>>();
    }

    /// <summary>
    /// Copies the segment progress and buffer contents, but Entries and the ping map start empty in
    /// the copy.
    /// </summary>
    public MultiPartResponseHandler(MultiPartResponseHandler toCopy)
    {
        this.responsesReceived = toCopy.responsesReceived;
        this.responsesNeeded = toCopy.TotalParts;
        this.responsesReceivedIDs = new List<ushort>();
        this.responsesReceivedIDs.AddRange(toCopy.responsesReceivedIDs);
        if (toCopy.responseBytes != null)
        {
            this.responseBytes = new byte[toCopy.responseBytes.Length];
            System.Array.Copy(toCopy.responseBytes, 0, this.responseBytes, 0, toCopy.responseBytes.Length);
        }
        this.Entries = new EntryCollection();
        this.pingResponses = new Dictionary<long, List<PublishCommand>>();
    }


    internal override void HandleResponse(MessageHeader header, PartialResponse response)
    {
        // Sizing happens only while no segment has been counted yet, so once one is stored, the
        // total length and count carried by later segments are ignored.
        if (this.responsesReceived == 0)
        {
            Diagnostics2.Logger.Log("Length: " + response.totalLength);
            this.responseBytes = new byte[response.totalLength];
            this.responsesNeeded = (int)response.numSegments;
        }

        long segmentOffset = response.variableOffset;
        long segmentLength = response.variableLength;
        // A segment that would write past the buffer end or read past its own bytes is logged and
        // dropped without being counted.
        if (response.variableBytes == null ||
            segmentOffset < 0 ||
            segmentLength < 0 ||
            segmentLength > response.variableBytes.Length ||
            segmentOffset + segmentLength > this.responseBytes.Length)
        {
            Diagnostics2.Logger.Log("Segment " + response.segmentID + " does not fit the response of length " + this.responseBytes.Length);
            return;
        }

        int currentIndex = 0;

        for (int i = response.variableOffset; i < response.variableOffset + response.variableLength; i++)
        {
            responseBytes[i] = response.variableBytes[currentIndex++];
        }

        responsesReceived++;

        this.responsesReceivedIDs.Add(response.segmentID);
        // Both checks are needed because the count can reach TotalParts through repeated IDs while
        // an ID is still missing.
        if (this.responsesReceived >= TotalParts && this.MissingParts().Count == 0)
        {
            if (this.responseBytes.Length > 2)
            {
                // Buffers of two bytes or fewer are never inflated. Otherwise the first two bytes
                // are skipped and the rest is inflated as raw deflate data; if inflating or
                // deserializing throws, the buffer is deserialized as it stands.
                try
                {
                    // if compressed
                    using (var decompressionStream = new MemoryStream(responseBytes, 2, responseBytes.Length - 2))
                    {
                        using (DeflateStream gZipStream = new DeflateStream(decompressionStream, CompressionMode.Decompress))
                        {
                            MemoryStream decompressedStream = new MemoryStream();
                            gZipStream.CopyTo(decompressedStream);
                            byte[] bytes = decompressedStream.GetBuffer();
                            this.Entries.deserialize(bytes, 0);
                        }
                    }
                }
                catch
                {
                    // if not compressed
                    this.Entries.deserialize(responseBytes, 0);
                }
            }
            else
            {
                // if not compressed
                this.Entries.deserialize(responseBytes, 0);
            }

            for (int i = 0; i < this.Entries.pingResponsesCount; i++)
            {
                RecordEntry2 ping = this.Entries.pingResponseArray[i];
                long key = this.getKeyFromAddress(ping.destination.address_space, ping.destination.address_universe, ping.destination.address_channel);
                if (this.pingResponses.ContainsKey(key))
                    this.pingResponses[key].Add(ping.ins);
                else
                    this.pingResponses.Add(key, new List<PublishCommand>() { ping.ins });
            }

            MarkResponseReceived(SuccessStatus);
        }
    }
    public List<ushort> MissingParts()
    {
        List<ushort> missing = new List<ushort>();
        for (ushort i = 0; i < TotalParts; i++)
        {
            if (!this.responsesReceivedIDs.Contains(i))
                missing.Add(i);
        }

        return missing;
    }

    /// <summary>
    /// Folds an address into one number: space 1, universe 2, channel 3 gives 25000 + 200 + 3 =
    /// 25203.
    /// </summary>
    private long getKeyFromAddress(int space, int universe, int channel)
    {
        return space * 25000L +
            universe * 100L +
            channel;
    }


    /// <summary>
    /// The Fetch methods find entries only after the full response has been deserialized. Before
    /// that the map is empty and the result stays at Failure.
    /// </summary>
    public void FetchReading(out StatusHandler3 boundResult, int space, int universe, int channel)
    {
        boundResult = new StatusHandler3();
        handlePingResponse(boundResult, space, universe, channel);
    }

    public void FetchConfig(out ConfigHandler boundResult, int space, int universe, int channel)
    {
        boundResult = new ConfigHandler();
        handlePingResponse(boundResult, space, universe, channel);
    }

    public void FetchProfile(out EntryListHandler boundResult, int space, int universe, int channel)
    {
        boundResult = new EntryListHandler();
        handlePingResponse(boundResult, space, universe, channel);
    }

    /// <summary>
    /// Starts the handler at Failure so that an unknown address, or commands that never succeed,
    /// leave it there. Stored commands are fed in order until one yields Success.
    /// </summary>
    private void handlePingResponse(dynamic boundResult, int space, int universe, int channel)
    {
        boundResult.Status = new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.Failure, 0);
        if (this.pingResponses.ContainsKey(getKeyFromAddress(space, universe, channel))) {
            foreach (PublishCommand ping in this.pingResponses[getKeyFromAddress(space, universe, channel)])
            {
                boundResult.HandleResponse(ping.emberMessage);
                if (boundResult.Status.oblaniaStatus == ProtocolEnums.OblaniaStatusCode.Success)
                    break;
            }
        }
        else
        {
            Diagnostics2.Logger.Log("No response found");
        }
    }
}
