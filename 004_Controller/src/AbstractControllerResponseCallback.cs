/*
 * Collects device replies into result objects. Each handler stores or builds a result from the
 * messages it receives and reports success through UpdateStatus. Some replies arrive as a single
 * message and are stored whole. Table listings and byte tables arrive in several parts, so their
 * handlers drop repeats, count the distinct parts and only finish once the count reaches the
 * sender's Total. Callers read the public result property after the request completes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Oblania.Generated;

public class ResponseCapture : ResponseHandler<OblaniaMessageFirmwareBase>
{
    /// <summary>
    /// Starts as an empty instance, so it is never null before a reply arrives, and each reply
    /// replaces it.
    /// </summary>
    public OblaniaMessageFirmwareBase resp { get; private set; }
    public ResponseCapture()
    {
        resp = new OblaniaMessageFirmwareBase();
    }

    internal override void HandleResponse(ResponseHeader header, OblaniaMessageFirmwareBase response)
    {
        resp = response;
        UpdateStatus(RequestBase.Success);
    }
}

public class ListResponseAggregator : ChainedResponseHandler<OblaniaMessageFirmwareGetBackgroundImageTableResponse>
{
    /// <summary>
    /// Holds the distinct pages in arrival order until the last one is in.
    /// </summary>
    private List<OblaniaMessageFirmwareGetBackgroundImageTableResponse> table;
    public List<OblaniaMessageFirmwareTableData> Entries;
    /// <summary>
    /// Page indices already seen; it is never cleared, so an index repeated after completion is
    /// still treated as a duplicate.
    /// </summary>
    private List<ushort> ids;
    private int size;

    public ListResponseAggregator()
    {
        table = new List<OblaniaMessageFirmwareGetBackgroundImageTableResponse>();
        Entries = new List<OblaniaMessageFirmwareTableData>();
        ids = new List<ushort>();
        size = 0;
    }
    internal override void HandleResponse(ResponseHeader header, OblaniaMessageFirmwareGetBackgroundImageTableResponse response)
    {
        // Duplicates are counted only once, so Total is compared with the number of distinct
        // pages.
        if (!ids.Contains(response.Index))
        {
            ids.Add(response.Index);
            table.Add(response);
            size++;
        }
        else
        {
            Logger.Instance.Write("Duplicate message detected - ignoring it");
        }
        // Example: Total 3 and indices 0, 2, 2, 1 arrive; the second 2 is logged and skipped, and
        // the page with index 1 brings size to 3, which flattens all pages. Pages are flattened in
        // arrival order, not index order, taking the first Count items of each Data.
        if (size >= response.Total)
        {
            foreach (var data in table)
            {
                for (int i = 0; i < data.Count; i++)
                {
                    Entries.Add(data.Data[i]);
                }
            }
            // A message after completion still passes this check, but with the page list empty it
            // adds nothing to Entries.
            table.Clear();
            UpdateStatus(RequestBase.Success);
        }
    }
}

public class ByteBlockAssembler : ChainedResponseHandler<OblaniaMessageFirmwareSuccessResponse>
{
    /// <summary>
    /// Byte 0 is reserved for the content-type byte, and fragment bytes start at index 1.
    /// </summary>
    private byte[] tableBytes;
    /// <summary>
    /// Counts accepted fragments, not bytes. While it is 0, every message reallocates the buffer,
    /// including one that follows a rejected first fragment.
    /// </summary>
    private int cnt;
    private HashSet<int> offsets;
    private ContentTag message;

    public ByteBlockAssembler()
    {
        cnt = 0;
        offsets = new HashSet<int>();
        message = null;
    }
    internal override void HandleResponse(ResponseHeader header, OblaniaMessageFirmwareSuccessResponse response)
    {
        if (cnt == 0)
        {
            if (response.Length < 0)
            {
                Logger.Instance.Write("Invalid table length - ignoring message");
                return;
            }
            tableBytes = new byte[response.Length + 1];
        }
        // Offset plus Count must not exceed Length. The sum is done in long so large values cannot
        // wrap. Example: Length 10 gives 11 bytes; fragments (0,6) and (6,4) fill slots 1–6 and
        // 7–10.
        if (response.Offset < 0 || response.Count < 0
            || (long)response.Offset + (long)response.Count > (long)tableBytes.Length - 1)
        {
            Logger.Instance.Write("Fragment outside of table bounds - ignoring it");
            return;
        }
        // Fragments are keyed by their start offset, so a second fragment with the same offset is
        // dropped even if its Count differs.
        if (!offsets.Add(response.Offset))
        {
            Logger.Instance.Write("Duplicate fragment detected - ignoring it");
            return;
        }
        int idx = 0;
        for (int i = response.Offset; i < response.Offset + response.Count; ++i)
        {
            tableBytes[i + 1] = response.Data[idx++];
        }
        cnt++;
        if (cnt >= response.Total)
        {
            // Instruction groups are not parsed, which leaves message null, so
            // CreateDefaultContent builds a group instead.
            if (response.message != ProtocolEnums.ContentType.INSTRUCTION_GROUP)
            {
                tableBytes[0] = (byte)response.message;
                message = ContentTag.FromBytes(tableBytes);
            }
            UpdateStatus(RequestBase.Success);
        }
    }

    /// <summary>
    /// Returns the parsed content if there is one; otherwise it returns a group holding one default
    /// LAMP_STATE instruction addressed as DEFAULT.
    /// </summary>
    public ContentTag CreateDefaultContent()
    {
        if (message != null)
        {
            return message;
        }

        Instruction[] instructions = new Instruction[1];
        instructions[0] = new Instruction(ProtocolEnums.ShowInstructionType.LAMP_STATE, new LampStateInstruction());
        return new ContentTag(ProtocolEnums.ContentType.INSTRUCTION_GROUP, new InstructionGroup(new AddressPair(ProtocolEnums.MessageType.DEFAULT, new ClientContext()), 1, instructions));
    }
}

/// <summary>
/// Stores the single configuration reply whole; it follows the same pattern as ResponseCapture.
/// </summary>
public class ConfigResponseHandler : ResponseHandler<ConfigResponse>
{
    public ConfigResponse ConfigResult { get; private set; }
    public ConfigResponseHandler()
    {
        ConfigResult = new ConfigResponse();
    }

    internal override void HandleResponse(ResponseHeader header, ConfigResponse response)
    {
        ConfigResult = response;
        UpdateStatus(RequestBase.Success);
    }
}

/// <summary>
/// Stores the identification reply, which starts as an empty instance until it arrives.
/// </summary>
public class InfoResponseHandler : ResponseHandler<OblaniaMessageFirmwareGetIdentificationResp2>
{
    public OblaniaMessageFirmwareGetIdentificationResp2 InfoResult { get; private set; }
    public InfoResponseHandler()
    {
        InfoResult = new OblaniaMessageFirmwareGetIdentificationResp2();
    }

    internal override void HandleResponse(ResponseHeader header, OblaniaMessageFirmwareGetIdentificationResp2 message)
    {
        InfoResult = message;
        UpdateStatus(RequestBase.Success);
    }
}

/// <summary>
/// Stores the device reply, which starts as an empty instance until it arrives.
/// </summary>
public class DeviceResponseHandler : ResponseHandler<DeviceResponse>
{
    public DeviceResponse DeviceInfo { get; private set; }
    public DeviceResponseHandler()
    {
        DeviceInfo = new DeviceResponse();
    }

    internal override void HandleResponse(ResponseHeader header, DeviceResponse response)
    {
        DeviceInfo = response;
        UpdateStatus(RequestBase.Success);
    }
}
