/*
 * Uploads a firmware image to a device over a BridgeConnection and waits for the device to verify
 * it. VerifyAsync runs DevicesDownload on a background task, which calls DownloadToDevice once, or
 * up to three times when repeat checking is on. Each pass announces the image with StartBlock,
 * then for every BlockGroup opens the page with GetBlock, sends its DataBlocks, asks
 * VerifyResponse which blocks arrived and resends the rest, and finally polls
 * FirmwareUpdatedBlock. The progress counters, the Target address in Parameters and the status
 * fields are shared across these steps and read through ErrorCode, StatusText and StatusCode.
 * Setting IsBusy, which Connect does, stops an upload at its next check.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.IO;
using System.Threading;
using Oblania.Generated;
using Oblania.Types;
using Oblania.Utils;

using System.Threading.Tasks;

public class PageVerifier : BridgeCommand
{

	/// <summary>
	/// Upper limit on image data length for MULTI_CHANNEL_DRIVER hardware, checked only by the
	/// file-path constructor.
	/// </summary>
	const int APPLICATION_MAXIMUM = 1753088;
	const int ALLOWED_NUM_MISSING_BLOCKS_SAME = 50;
	const int QTY_MISSING_ALLOWED = 40;
	/// <summary>
	/// Sets both the length of the missing-count history in DownloadToDevice and the number of
	/// consecutive failed block sends tolerated before giving up.
	/// </summary>
	const int QTY_ERROR_ALLOWED = 10;
	const int TIMEOUT_PER_BLOCK = 5;

	/// <summary>
	/// Blocks counted as sent for the current upload; re-queued blocks are subtracted again, so
	/// with ErrorCode it gives progress rather than a running send count.
	/// </summary>
	private int qtyComplete;

	private int qtyTotal;

	protected BridgeConnection Connection;
	public FirmwareFileState Parameters;
	protected AddressValue DeviceInfo;
	private ChunkedImage m_Image;
	/// <summary>
	/// Passed to ChunkedImage whenever the image is built.
	/// </summary>
	private bool m_IsLeader;
	private bool m_ShouldRepeatCheck;
	private bool m_ResetBetweenAttempts;
	private bool m_Verbose;
	private bool m_IsComplete;
	private bool m_IsCancelled;
	private string m_StatusMsg;
	private StatusResponseHandler2.STATUS_CODE m_Code;
	private int m_Channel;
	private int m_Attempts;
	private int m_PageSize;
	private CountdownEvent m_Countdown;
	private bool m_IsFinished;
	/// <summary>
	/// Block payload size used to build the image; the constructor overwrites this default, and
	/// DownloadToDevice raises it to 64 for newer bridges.
	/// </summary>
	private int m_MaxDataPayloadLength = 50;

	/// <summary>
	/// Holds the raw image bytes, hardware type, hardware version byte and the device address of
	/// the current upload; Target is filled in by DownloadToDevice and later read by SetOption.
	/// </summary>
	public struct FirmwareFileState
	{

		public byte[] Data;
		public DeviceAddress2 Target;
		public ProtocolEnums.HardwareType Hardware;
		public byte Flags;
	}

	public bool IsReady
	{
		get { return m_IsComplete; }
		private set { m_IsComplete = value; }
	}

	/// <summary>
	/// Acts as the stop flag: the upload loops return false as soon as it is true.
	/// </summary>
	public bool IsBusy
	{
		get { return m_IsCancelled; }
		protected set { m_IsCancelled = value; }
	}

	public string StatusText
	{
		get { return m_StatusMsg; }
		protected set { m_StatusMsg = value; }
	}

	public StatusResponseHandler2.STATUS_CODE StatusCode
	{
		get { return m_Code; }
		private set { m_Code = value; }
	}

	public int Channel
	{
		get { return m_Channel; }
		set { m_Channel = value; }
	}

	public int Attempts
	{
		get { return m_Attempts; }
		set { m_Attempts = value; }
	}

	public int PageSize
	{
		get { return m_PageSize; }
		private set { m_PageSize = value; }
	}

	public CountdownEvent Countdown
	{
		get { return m_Countdown; }
		set { m_Countdown = value; }
	}

	public bool IsFinished
	{
		get { return m_IsFinished; }
		private set { m_IsFinished = value; }
	}

	public PageVerifier()
	{
	}

	/// <summary>
	/// Reads the whole file into memory and delegates to the byte-array constructor, so m_Image
	/// already exists when the size check below runs.
	/// </summary>
	public PageVerifier(BridgeConnection connection, string desiredFilePath, AddressValue desiredVersion, ProtocolEnums.HardwareType HardwareType, byte HardwareVersion, int maxPayloadLength, bool isLeader, bool repeatCheck, bool resetBetweenAttempts)
		: this(connection, File.ReadAllBytes(desiredFilePath), desiredVersion, HardwareType, HardwareVersion, maxPayloadLength, isLeader, repeatCheck, resetBetweenAttempts)
	{
		// For example a 1,800,000-byte image for MULTI_CHANNEL_DRIVER exceeds 1,753,088 and throws
		// before any upload can start.
		if (HardwareType == ProtocolEnums.HardwareType.MULTI_CHANNEL_DRIVER && m_Image.DataLength > APPLICATION_MAXIMUM)
		{
			throw new Exception(StringTable.Resolve(32619));
		}
	}

	public PageVerifier(BridgeConnection connection, byte[] firmwareBinary, AddressValue desiredVersion, ProtocolEnums.HardwareType HardwareType, byte HardwareVersion, int maxPayloadLength, bool isLeader, bool repeatCheck, bool resetBetweenAttempts)
	{
		IsReady = false;
		IsFinished = false;
		// Sets the command timeout to int.MaxValue.
		SetTimeout(int.MaxValue);
		m_IsLeader = isLeader;
		Connection = connection;
		Parameters = new FirmwareFileState();
		Parameters.Data = firmwareBinary;
		Parameters.Hardware = HardwareType;
		Parameters.Flags = HardwareVersion;
		m_MaxDataPayloadLength = maxPayloadLength;
		DeviceInfo = desiredVersion;
		StatusText = string.Empty;
		Channel = 0;
		// DownloadToDevice reads Attempts as the pacing window handed to DeviceIDCheck, not as a
		// retry count.
		Attempts = 2;
		StatusCode = StatusResponseHandler2.STATUS_CODE.SUCCESS;
		m_ShouldRepeatCheck = repeatCheck;
		m_ResetBetweenAttempts = resetBetweenAttempts;
		// Builds the image with the constructor's payload length; DownloadToDevice may rebuild it
		// with a larger payload once the bridge version is known.
		m_Image = new ChunkedImage(Parameters.Data, m_MaxDataPayloadLength, m_IsLeader, Parameters.Hardware);
		// PageSize takes the image's Checksum value cast to int, and DownloadToDevice logs it
		// before the upload.
		PageSize = (int)m_Image.Checksum;
	}

	public virtual int ErrorCode
	{
		get
		{
			// Returning early when nothing is complete also avoids dividing when qtyTotal is still
			// zero.
			if (qtyComplete == 0)
			{
				return 0;
			}
			// Percentage of blocks sent, truncated: 30 of 120 blocks gives 0.25 and returns 25.
			double ratio = (double)qtyComplete / (double)qtyTotal;
			return (int)(ratio * 100d);
		}
	}

	public void Connect()
	{
		IsBusy = true;
	}

	/// <summary>
	/// Acts only after a successful upload has set IsReady, and sends the revert request to the
	/// address of that upload.
	/// </summary>
	public void SetOption(bool revert)
	{
		if (IsReady)
		{
			WriteLine(StringTable.Resolve(32638));
			FactoryRevert(Parameters.Target, revert);
		}
	}

	public bool IsPageReady(uint deviceID)
	{
		PublishingPropagatorHandler commandPing = Connection.SendPing(Parameters.Target, deviceID);
		commandPing.WaitForCompletion();
		// Any non-success status from the ping counts as not ready.
		if (commandPing.Status.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.OBLANIA_STATUS_CODE_SUCCESS)
		{
			return false;
		}

		return true;
	}

	public bool IsEnabled(AsciiName macAddress)
	{
		ResponseCapture capture = Connection.QueryName(Parameters.Target, macAddress);
		capture.WaitForCompletion();
		return capture.Response.Available == 1;
	}

	/// <summary>
	/// Runs the upload on the default scheduler without attaching to a parent task; a false result
	/// or any exception both end in Cancel, so the returned task itself completes normally.
	/// </summary>
	public Task VerifyAsync(DeviceAddress2 address)
	{
		return Task.Factory.StartNew(() =>
		{
			try
			{
				if (!DevicesDownload(address))
				{
					Cancel();
				}
			}
			catch
			{
				Cancel();
			}
		}, CancellationToken.None, TaskCreationOptions.DenyChildAttach, TaskScheduler.Default);
	}

	private void WriteLine(string msg)
	{
		// Messages go to the logger only when m_Verbose is true.
		if (m_Verbose)
		{
			Logger.Instance.Write(msg, new object[0]);
		}
	}

	/// <summary>
	/// Waits on every command from position minPacing-1 onward, so with minPacing 0 or 1 it waits
	/// on all, and with 2 and a list [a, b] it waits only on b and leaves a running. It then
	/// removes every completed command, restarting the scan after each removal, and returns true if
	/// any removed command failed.
	/// </summary>
	private bool DeviceIDCheck(List<BridgeCommand> commands, int minPacing)
	{
		bool result = false;
		for (int pacing = 0; pacing < commands.Count; pacing++)
		{
			if (pacing + 1 >= minPacing)
			{
				commands[pacing].WaitForCompletion();
			}
		}
		for (int j = 0; j < commands.Count; j++)
		{
			if (commands[j].IsCompleted)
			{
				if (!commands[j].IsSucceeded)
				{
					result = true;
				}
				commands.RemoveAt(j);
				// Setting j to -1 makes the loop restart at index 0 after the list shifts.
				j = -1;
			}
		}
		return result;
	}

	private bool DevicesDownload(DeviceAddress2 address)
	{
		bool result = false;
		// DownloadToDevice sets TargetTimeout to 1, so the previous value is saved here and
		// restored after all attempts.
		int num = Connection.TargetTimeout;
		int flag = m_ShouldRepeatCheck ? 3 : 1;
		for (int time = 0; time < flag; time++)
		{
			result = DownloadToDevice(address);
			// A set IsBusy ends the retries as well as success does.
			if (result || IsBusy)
			{
				break;
			}
			if (m_ResetBetweenAttempts)
			{
				// Optional reset between failed attempts; it is waited on so the next attempt
				// starts only after it completes.
				DeviceRegistry devicesReset = Connection.ReadDeviceVerified(25, 0, null, null, null, null, 200, null, 0);
				devicesReset.WaitForCompletion();
			}
		}
		if (Connection.IsOpen)
		{
			Connection.TargetTimeout = num;
		}
		if (result)
		{
			// Reports completion through Complete2 only on success; failures are reported by
			// VerifyAsync calling Cancel.
			OnStatusChanged(BridgeCommand.Success);
		}
		return result;
	}

	private bool DownloadToDevice(DeviceAddress2 address)
	{
		Connection.TargetTimeout = 1;
		IsReady = false;
		// History of the last ten missing-block counts for the current group; all zeros at start.
		int[] array = new int[QTY_ERROR_ALLOWED];
		for (int i = 0; i < QTY_ERROR_ALLOWED; i++)
		{
			array[i] = 0;
		}
		// num is the pacing window for block sends; an empty or zero address forces it to 1, so
		// every block is waited on.
		int num = Attempts;
		if (address == null || address.Address == 0UL)
		{
			num = 1;
		}
		WriteLine(StringTable.Resolve(32603) + address.Address.ToString(StringTable.Resolve(32597)) + StringTable.Resolve(24297));
		Parameters.Target = address;
		Logger.Instance.Write(StringTable.Resolve(32681) + PageSize.ToString(), new object[0]);
		bool flag = false;
		if (Connection.Interface != null)
		{
			// Only USB and serial bridges are asked for their version; other adapters keep the
			// single-block path with the constructor's image.
			if (Connection.Interface.Adapter is UsbBridge || Connection.Interface.Adapter is SerialBridge)
			{
				AddressIndexHandler val = Connection.ReadHardwareTypeValue(ProtocolEnums.HardwareType.BRIDGE);
				val.WaitForCompletion();
				if (ResponseChecks.IsSucceeded(val))
				{
					// Bridge firmware 1.13 or later enables batched sending: 1.12 gives false,
					// 1.13 and 2.0 give true.
					flag = val.Address.Major > 1 || (val.Address.Major == 1 && !(val.Address.Minor < 13));
					if (flag)
					{
						m_MaxDataPayloadLength = 64;
						// Rebuilds the image with a 64-byte payload, so the groups, block counts
						// and checksum used from here on all come from this image.
						m_Image = new ChunkedImage(Parameters.Data, m_MaxDataPayloadLength, 8192, m_IsLeader, Parameters.Hardware);
						PageSize = (int)m_Image.Checksum;
					}
				}
			}
		}
		BlockGroup[] firmwareBlocks = m_Image.Groups;
		// Total block count across all groups, the denominator of ErrorCode.
		qtyTotal = firmwareBlocks.SelectMany(group => group.Blocks).Count();
		qtyComplete = 0;
		Stopwatch performanceTimer = Stopwatch.StartNew();
		StatusResponseHandler2 startResponse = StartBlock(m_Image, address, Parameters.Hardware, Parameters.Flags);
		// A failed image start ends the pass before any group is sent and records the device's
		// status code.
		if (startResponse.StatusCode != StatusResponseHandler2.STATUS_CODE.SUCCESS)
		{
			StatusText = string.Format(StringTable.Resolve(32675), startResponse.StatusCode);
			WriteLine(StatusText);
			StatusCode = startResponse.StatusCode;
			return false;
		}
		Console.WriteLine(StringTable.Resolve(32665) + performanceTimer.ElapsedMilliseconds);

		// k can be decreased inside the page-start loop, so after a step back the for loop resends
		// the earlier group and then moves forward again.
		for (int k = 0; k < m_Image.Groups.Length; k++)
		{
			RuntimeMonitor.Tick();
			BlockGroup group = m_Image.Groups[k];
			while (true)
			{
				StatusResponseHandler2 bridgeCommand = GetBlock(group, address);
				if (bridgeCommand.StatusCode == StatusResponseHandler2.STATUS_CODE.SUCCESS)
				{
					WriteLine(StringTable.Resolve(32660) + group.GroupIndex);
					break;
				}
				if (bridgeCommand.StatusCode != StatusResponseHandler2.STATUS_CODE.UNEXPECTED_PAGE)
				{
					StatusText = string.Concat(StringTable.Resolve(32730), group.GroupIndex, StringTable.Resolve(30731), bridgeCommand.StatusCode);
					WriteLine(StatusText);
					StatusCode = bridgeCommand.StatusCode;
					return false;
				}
				// On UNEXPECTED_PAGE the loop steps back one group and repeats its page start; at
				// group 0 there is no earlier group, so the upload stops.
				if (k == 0)
				{
					StatusText = StringTable.Resolve(30956) + group.GroupIndex;
					WriteLine(StatusText);
					StatusCode = StatusResponseHandler2.STATUS_CODE.UNEXPECTED_PAGE;
					return false;
				}
				k = k - 1;
				group = m_Image.Groups[k];
			}

			// Working copy of the group's blocks; after each check it shrinks to only the blocks
			// the device still lacks.
			List<DataBlock> list = new List<DataBlock>(group.Blocks);
			bool flag2 = false;
			int num2 = 0;
			while (true)
			{
				if (IsBusy)
				{
					return false;
				}
				// Batched path: all remaining blocks go out in one call and each resulting command
				// is waited on before the check.
				if (flag)
				{
					IEnumerable<BridgeCommand> enumerable = HardwareTypeComplete(list, address);
					foreach (BridgeCommand item in enumerable)
					{
						item.WaitForCompletion();
					}
					qtyComplete += list.Count;
				}
				else
				{
					List<BridgeCommand> list2 = new List<BridgeCommand>();
					foreach (DataBlock block in list)
					{
						if (IsBusy)
						{
							return false;
						}
						BridgeCommand bridgeCommand2 = BlockUp(block, address);
						list2.Add(bridgeCommand2);
						// The first send waits on everything (window 1); later sends use the
						// window num, so up to num-1 commands stay in flight.
						bool flag3 = DeviceIDCheck(list2, flag2 ? num : 1);
						flag2 = true;
						if (flag3)
						{
							// After any failed block the window drops to 1, so every following
							// block of this upload is waited on individually.
							num = 1;
							num2++;
							// More than ten failing checks in a row, with no successful check
							// between them, end the upload with NO_RESPONSE.
							if (num2 > QTY_ERROR_ALLOWED)
							{
								StatusText = StringTable.Resolve(30725);
								WriteLine(StatusText);
								StatusCode = StatusResponseHandler2.STATUS_CODE.NO_RESPONSE;
								return false;
							}
						}
						else
						{
							num2 = 0;
						}
						qtyComplete++;
					}
					// A window of 0 waits on every command still in flight before the
					// missing-block query.
					DeviceIDCheck(list2, 0);
				}
				PopulationCountHandler bridgeCommand3 = VerifyResponse(group, address);
				// The group is done when the device reports at least as many received blocks as
				// the group holds; the history is cleared for the next group.
				if (bridgeCommand3.BitCount >= group.Blocks.Length && bridgeCommand3.StatusCode == StatusResponseHandler2.STATUS_CODE.SUCCESS)
				{
					WriteLine(StringTable.Resolve(30832) + group.GroupIndex);
					Array.Clear(array, 0, QTY_ERROR_ALLOWED);
					break;
				}
				// DUPLICATE is also accepted as the group being done, but the history is not
				// cleared.
				if (bridgeCommand3.StatusCode == StatusResponseHandler2.STATUS_CODE.DUPLICATE)
				{
					WriteLine(StringTable.Resolve(30880) + group.GroupIndex);
					break;
				}
				if (bridgeCommand3.StatusCode == StatusResponseHandler2.STATUS_CODE.UNEXPECTED_PAGE)
				{
					StatusText = StringTable.Resolve(30956) + group.GroupIndex;
					WriteLine(StatusText);
					StatusCode = StatusResponseHandler2.STATUS_CODE.UNEXPECTED_PAGE;
					return false;
				}
				// Any status other than MISSING_BLOCKS at this point ends the upload with
				// NO_RESPONSE.
				if (bridgeCommand3.StatusCode != StatusResponseHandler2.STATUS_CODE.MISSING_BLOCKS)
				{
					StatusText = string.Format(StringTable.Resolve(31146));
					WriteLine(StatusText);
					StatusCode = StatusResponseHandler2.STATUS_CODE.NO_RESPONSE;
					return false;
				}
				int length = group.Blocks.Length - bridgeCommand3.BitCount;
				// Shifts the history left by one and appends the new count; the fixed indices 9
				// match QTY_ERROR_ALLOWED of 10.
				for (int j = 0; j < 9; j++)
				{
					array[j] = array[j + 1];
				}
				array[9] = length;
				bool flag4 = true;
				for (int m = 0; m < QTY_ERROR_ALLOWED; m++)
				{
					if (length != array[m])
					{
						flag4 = false;
						break;
					}
				}
				// The upload gives up only when the same missing count appears ten checks in a
				// row, e.g. 3 missing blocks reported ten times running.
				if (flag4)
				{
					StatusText = StringTable.Resolve(30934);
					WriteLine(StatusText);
					StatusCode = StatusResponseHandler2.STATUS_CODE.MISSING_BLOCKS;
					return false;
				}
				WriteLine(StringTable.Resolve(31103) + length.ToString() + StringTable.Resolve(31058));
				// Bit SubIndex of the returned bitmap marks a received block: SubIndex 10 is byte
				// 1, mask 0x04; such blocks are dropped so only missing ones are resent.
				for (int num3 = 0; num3 < list.Count; num3++)
				{
					byte subIndex = list[num3].SubIndex;
					if ((bridgeCommand3.Data[subIndex / 8] & (1 << subIndex % 8)) != 0)
					{
						list.RemoveAt(num3);
						num3--;
					}
				}
				// Resent blocks will be counted again when sent, so they are taken off the
				// progress count now.
				qtyComplete -= list.Count;
			}
		}

		int num4 = 0;
		StatusResponseHandler2 bridgeCommand4 = FirmwareUpdatedBlock(address);
		// Polls every 200 ms: VERIFICATION_IN_PROGRESS resets the miss count and keeps polling,
		// each NO_RESPONSE adds one and the sixth in a row stops, and any other status stops at
		// once.
		while (true)
		{
			bool flag5 = false;
			switch (bridgeCommand4.StatusCode)
			{
			case StatusResponseHandler2.STATUS_CODE.VERIFICATION_IN_PROGRESS:
				num4 = 0;
				flag5 = false;
				break;
			case StatusResponseHandler2.STATUS_CODE.NO_RESPONSE:
				num4++;
				flag5 = false;
				break;
			default:
				num4 = 0;
				flag5 = true;
				break;
			}
			if (num4 > 5 || flag5)
			{
				break;
			}
			Thread.Sleep(200);
			bridgeCommand4 = FirmwareUpdatedBlock(address);
		}
		// Only a final SUCCESS marks the upload ready; otherwise the last status is recorded with
		// a message.
		if (bridgeCommand4.StatusCode == StatusResponseHandler2.STATUS_CODE.SUCCESS)
		{
			WriteLine(StringTable.Resolve(31208));
			IsReady = true;
			return IsReady;
		}
		StatusText = bridgeCommand4.StatusCode.ToString() + StringTable.Resolve(31230);
		StatusCode = bridgeCommand4.StatusCode;
		WriteLine(StatusText);
		return false;
	}

	private void WaitForAsyncUSBDevices()
	{
		(Connection as AsyncBridgeConnection).PumpIncomingReports().Wait();
	}

	/// <summary>
	/// Derived classes can override this; here it passes the status to Complete2.
	/// </summary>
	protected virtual void OnStatusChanged(OblaniaStatus devStates)
	{
		Complete2(devStates);
	}

	private void FactoryRevert(DeviceAddress2 address, bool revert)
	{
		byte b = (byte)Parameters.Hardware;
		BridgeCommand bridgeCommand = Connection.SendAsyncRequest(address, b, revert);
		bridgeCommand.WaitForCompletion();
	}

	private StatusResponseHandler2 StartBlock(ChunkedImage image, DeviceAddress2 address, ProtocolEnums.HardwareType hardwareType, byte hardwareVersion)
	{
		// Channel and the version parts of DeviceInfo are cast to byte, keeping only the low 8
		// bits, e.g. 300 becomes 44.
		byte b2 = (byte)Channel;
		byte hardwareModel = (byte)DeviceInfo.Major;
		byte hardwareRevision = (byte)DeviceInfo.Minor;
		byte hardwareErrataRevision = (byte)DeviceInfo.Patch;
		// Announces the image's data length, checksum and group count, the count cast to ushort,
		// before any page is opened.
		ImageStatusHandler bridgeCommand2 = Connection.SendImageStart(address, (byte)hardwareType, b2, hardwareVersion, hardwareModel, hardwareRevision, hardwareErrataRevision, image.DataLength, image.Checksum, (ushort)image.Groups.Length);
		bridgeCommand2.WaitForCompletion();
		return bridgeCommand2;
	}

	private StatusResponseHandler2 GetBlock(BlockGroup firmwareBlock, DeviceAddress2 address)
	{
		byte b = (byte)Parameters.Hardware;
		byte b2 = (byte)Channel;
		StatusResponseHandler2 bridgeCommand = null;
		// Retries the page start up to five times, but only while the reply is NO_RESPONSE; the
		// last reply is returned either way.
		for (int i = 0; i < 5; i++)
		{
			bridgeCommand = Connection.SendPageStart(address, b, b2, (ushort)firmwareBlock.GroupIndex, (byte)firmwareBlock.Blocks.Length);
			bridgeCommand.WaitForCompletion();
			if (bridgeCommand.StatusCode != StatusResponseHandler2.STATUS_CODE.NO_RESPONSE)
			{
				break;
			}
		}
		return bridgeCommand;
	}

	/// <summary>
	/// Sends one block without waiting; DownloadToDevice waits through DeviceIDCheck.
	/// </summary>
	private BridgeCommand BlockUp(DataBlock firmwareBlock, DeviceAddress2 address)
	{
		byte b = (byte)Parameters.Hardware;
		byte b2 = (byte)Channel;
		BridgeCommand bridgeCommand = Connection.SendBlock(address, b, b2, firmwareBlock.Index, firmwareBlock.SubIndex, firmwareBlock.Offset, firmwareBlock.Checksum, (ushort)firmwareBlock.Data.Length, firmwareBlock.Data);
		return bridgeCommand;
	}

	private IEnumerable<BridgeCommand> HardwareTypeComplete(IEnumerable<DataBlock> firmwareBlocks, DeviceAddress2 address)
	{
		// ToArray takes a snapshot of the remaining blocks before the single batched send.
		IEnumerable<BridgeCommand> result = Connection.SendBlocks(address, (byte)Parameters.Hardware, (byte)Channel, firmwareBlocks.ToArray());
		return result;
	}

	private PopulationCountHandler VerifyResponse(BlockGroup firmwareBlock, DeviceAddress2 address)
	{
		byte b = (byte)Parameters.Hardware;
		byte b2 = (byte)Channel;
		PopulationCountHandler bridgeCommand = null;
		// Same retry rule as GetBlock: up to five queries, stopping at the first reply that is not
		// NO_RESPONSE.
		for (int i = 0; i < 5; i++)
		{
			bridgeCommand = Connection.QueryMissingBlocks(address, b, b2, (ushort)firmwareBlock.GroupIndex);
			bridgeCommand.WaitForCompletion();
			if (bridgeCommand.StatusCode != StatusResponseHandler2.STATUS_CODE.NO_RESPONSE)
			{
				break;
			}
		}
		return bridgeCommand;
	}

	/// <summary>
	/// Makes a single query; the polling and retries are done by the final loop in
	/// DownloadToDevice.
	/// </summary>
	private StatusResponseHandler2 FirmwareUpdatedBlock(DeviceAddress2 address)
	{
		byte b = (byte)Parameters.Hardware;
		byte b2 = (byte)Channel;
		StatusResponseHandler2 result = Connection.QueryVerification(address, b, b2);
		result.WaitForCompletion();
		return result;
	}

}
