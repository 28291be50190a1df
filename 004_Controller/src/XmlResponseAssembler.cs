using System.IO.Compression;
using System.IO;
using System.Xml;
using Oblania.Generated;

/// <summary>
/// Rebuilds a possibly chunked, deflate-compressed XML reply into one buffer, then parses it once
/// every packet has arrived.
/// </summary>
public class XmlResponseAssembler : ChainedResponseHandler
{
    byte[] buffer;
    int packetsReceived;

    public XmlDocument Document;
    public string Xml;

    public XmlResponseAssembler()
    {
        packetsReceived = 0;
    }

    internal override void HandleResponse(ResponseHeader header, DescriptorPayload response)
    {
        // See if this is the first packet in a potentially
        // chunked message. If so, we need to allocate space for the
        // message size.
        if (0 == packetsReceived)
        {
            Logger.Instance.Write(StringTable.Resolve(26294) + response.TotalSize, new object[0]);
            // The first packet sets the buffer size for the whole message; later packets must fit
            // inside it.
            buffer = new byte[response.TotalSize];
        }

        // Make sure the packet fits inside the message buffer and its own data.
        if (response.Offset < 0 || response.Length < 0 ||
            (long)response.Offset + response.Length > buffer.Length ||
            response.Length > response.Data.Length)
        {
            throw new InvalidDataException("Response packet lies outside the message buffer.");
        }

        // Since the data is packed, we need to unpack it in to our buffer.
        int count = 0;
        // Each packet is copied to its own offset, so packets can arrive in any order.
        for (int i = response.Offset; i < response.Offset + response.Length; i++)
        {
            buffer[i] = response.Data[count++];
        }

        // Packets are counted, not checked for overlap, so a repeated packet counts toward
        // completion.
        packetsReceived++;

        // Check to see if this is the last packet, in a potentially
        // chunked message. If so, we can process it, and if not,
        // we'll wait for the next one to arrive...
        if (packetsReceived >= response.PacketCount)
        {
            // Without this check, a message shorter than the two flag bytes would give a negative
            // stream length.
            if (buffer.Length < 2)
            {
                throw new InvalidDataException("Response message is too short.");
            }
            // Create a memory stream out of our actual response payload data, skipping the
            // 2 byte compressed flags bytes, and create a decompression stream,
            // and a StreamReader to read the XML out of it...
            using (MemoryStream ms = new MemoryStream(buffer, 2, buffer.Length - 2))
            using (DeflateStream stream = new DeflateStream(ms, CompressionMode.Decompress))
            using (StreamReader reader = new StreamReader(stream))
            {
                // Read out the XML!!!
                Xml = reader.ReadToEnd();

                // Create an XML document, and load it...
                XmlDocument doc = new XmlDocument();
                // A null resolver stops the parser from fetching external entities or DTDs named
                // in the device XML.
                doc.XmlResolver = null;
                doc.LoadXml(Xml);
                Document = doc;

                // Signal that we are good to go!!!
                UpdateStatus(MessageSocketStatus.SuccessStatus);
            }
        }
    }
}
