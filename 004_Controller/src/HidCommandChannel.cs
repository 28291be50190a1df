/*
 * Finds a HID-to-UART bridge by a fixed vendor and product ID, sets up its UART, and starts a
 * long-running background task that reads framed packets and raises ack or data events through the
 * CommandChannel base. Send frames a payload in place with a start byte, a length byte and a
 * big-endian command id, then writes it in one native call. Open must come before Send. Close,
 * which Dispose also calls, sets the stop flag, drops the read timeout so blocked reads return,
 * waits for the task and then releases the handle.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Diagnostics2;

/// <summary>
/// Command channel over a USB HID-to-UART bridge.
/// </summary>
public class HidCommandChannel : CommandChannel
{
    private const ushort VendorId = 4292;
    private const ushort ProductId = 35377;

    private bool _stopRequested;
    private Task _readTask;
    /// <summary>
    /// When null, Open tries indices from 0 upward and keeps the first one that opens.
    /// </summary>
    private uint? _deviceIndex;
    /// <summary>
    /// Protected so a subclass can change it before Open, which is the only place it is read.
    /// </summary>
    protected uint BaudRate = 115200u;
    private IntPtr _device = IntPtr.Zero;

    public HidCommandChannel()
    {
    }

    public HidCommandChannel(uint deviceIndex) : this()
    {
        _deviceIndex = deviceIndex;
    }

    public override void Dispose()
    {
        // Stops the read loop, waits for it and closes the device handle.
        Close();
    }

    public override void Open()
    {
        try
        {
            uint deviceCount = 0;
            // The count is only checked against zero. The index probe below does not use it as its
            // upper bound.
            HidUartNative.HidUart_GetNumDevices(ref deviceCount, VendorId, ProductId);
            if (deviceCount == 0)
            {
                throw new Exception();
            }

            int status = 1;
            if (_deviceIndex.HasValue)
            {
                status = HidUartNative.HidUart_Open(ref _device, _deviceIndex.Value, VendorId, ProductId);
            }
            else
            {
                // Tries at most 1000 indices and stops at the first status of 0. If none opens,
                // status keeps the last failure and DeviceException is thrown.
                for (uint index = 0; index < 1000; index++)
                {
                    status = HidUartNative.HidUart_Open(ref _device, index, VendorId, ProductId);
                    if (status == 0)
                    {
                        break;
                    }
                }
            }

            if (status != 0)
            {
                throw new DeviceException();
            }

            // 8 data bits, no parity, short stop bit, no flow control
            if (HidUartNative.HidUart_SetUartConfig(_device, BaudRate, 3, 0, 0, 0) != 0)
            {
                throw new Exception();
            }

            // The read timeout is set to uint.MaxValue, so reads in the loop wait for data almost
            // indefinitely. Close depends on changing it to 0.
            if (HidUartNative.HidUart_SetTimeouts(_device, uint.MaxValue, 1000) != 0)
            {
                throw new Exception();
            }

            // Cleared before the task starts, so a channel reopened after Close runs its loop
            // again.
            _stopRequested = false;
            // LongRunning gives the loop its own thread, because it spends most of its time
            // blocked in native reads.
            _readTask = Task.Factory.StartNew(ReadLoop, CancellationToken.None, TaskCreationOptions.LongRunning, TaskScheduler.Default);
        }
        catch (Exception ex)
        {
            Logger.Log("Oblania HID: failure to open device.");
            Logger.Log(ex.StackTrace);
            throw ex;
        }

        Logger.Log("Oblania HID: Connect succeeded.");
    }

    public override void Close()
    {
        // Set first, so the loop sees the flag once its current read returns.
        _stopRequested = true;
        if (_readTask != null)
        {
            // Lowers the read timeout from uint.MaxValue to 0, so the loop's blocking reads return
            // and it can check the stop flag. Without this, Wait could block for as long as a read
            // waits.
            HidUartNative.HidUart_SetTimeouts(_device, 0, 1000);
            // Waits for the task before the handle is closed, so the loop never reads through a
            // closed handle.
            _readTask.Wait();
            _readTask = null;
        }

        // Once the handle is zeroed, a second Close skips this block.
        if (_device != IntPtr.Zero)
        {
            HidUartNative.HidUart_Close(_device);
            _device = IntPtr.Zero;
        }
    }

    public override void Send(List<byte> payload)
    {
        Send((ushort)0, payload);
    }

    public override void Send(ushort commandId, List<byte> payload)
    {
        // When CanSend is false, the command is dropped with only a log entry and no exception.
        if (CanSend)
        {
            // PayloadLength is recorded before framing, so it is the caller's byte count.
            CommandId = commandId;
            PayloadLength = payload.Count;
            // The caller's list is changed in place. For example, payload [a,b,c] with command
            // 0x0102 becomes [207,3,1,2,a,b,c] and 7 bytes are written.
            payload.Insert(0, (byte)207);
            // Computed before the command id is inserted, so it counts only payload bytes. The
            // byte cast wraps counts above 255.
            payload.Insert(1, (byte)(payload.Count - 1));
            payload.InsertRange(2, DeviceConverter.UInt16ToBigEndian(commandId));
            try
            {
                uint bytesWritten = 0;
                int writeStatus = HidUartNative.HidUart_Write(_device, payload.ToArray(), (uint)payload.Count, ref bytesWritten);
                // A failed or short write is only logged. It is not retried and nothing is thrown.
                if (writeStatus != 0 || bytesWritten != (uint)payload.Count)
                {
                    Logger.Log("OblaniaHID: device write failed - status " + writeStatus + ", bytes written " + bytesWritten);
                }
            }
            catch (Exception ex)
            {
                Logger.Log("OblaniaHID: device write raised exception - " + ex.Message);
            }
        }
        else
        {
            Logger.Log("OblaniaHID: Command cannot be sent because the device is busy.");
        }
    }

    private void ReadLoop()
    {
        while (!_stopRequested)
        {
            try
            {
                int status;
                byte[] header = new byte[4];
                uint bytesRead = 0;
                // Every packet starts with a fixed 4-byte header, parsed by HidPacket.Parse.
                status = HidUartNative.HidUart_Read(_device, header, 4, ref bytesRead);
                if (status == 0)
                {
                    HidPacket packet = HidPacket.Parse(header);
                    // 171 is dispatched as an ack and 207 (the start byte Send writes) as data.
                    // Any other value is dropped and the loop reads the next header.
                    if (packet.TcpCommandByte == 171)
                    {
                        HandleAck(packet);
                    }
                    else if (packet.TcpCommandByte == 207)
                    {
                        HandleDataPacket(packet);
                    }
                }
                else if (status == 18)
                {
                    // On this status the read is logged as a timeout, pending I/O is cancelled and
                    // the loop continues.
                    Logger.Log("HID_UART_READ_TIMED_OUT");
                    HidUartNative.HidUart_CancelIo(_device);
                }
                else
                {
                    // Any other nonzero status ends the loop for good. No more packets arrive
                    // until the channel is reopened.
                    Logger.Log("OblaniaHID: device read failed - status " + status + ". Read loop stopped.");
                    break;
                }
            }
            catch (Exception ex)
            {
                // Exceptions from parsing or from event subscribers are logged, and the loop
                // continues.
                Logger.Log("Exception while trying to read data over HID.");
                Logger.Log(ex.Message);
                Logger.Log(ex.StackTrace);
            }

            try
            {
                // Runs after every iteration. Its own exceptions are ignored so the loop keeps
                // going.
                HidUartNative.HidUart_CancelIo(_device);
            }
            catch
            {
            }
        }
    }

    private void HandleDataPacket(HidPacket packet)
    {
        byte[] data;
        // Data is passed on only when exactly PacketSize bytes arrived. Subscribers run on the
        // read task's thread.
        if (ReadPayload(packet.PacketSize, out data) == packet.PacketSize)
        {
            OnPacketReceived(this, new IncomingDataEventArgs(packet.SequenceNumber, data));
            return;
        }

        // After a short read, the unfilled positions of data stay zero and are logged with the
        // rest.
        Logger.Log("Oblania Serial (HID): Did not successfully read serial packet. Bytes read -- " + BitConverter.ToString(data));
    }

    private int ReadPayload(int length, out byte[] data)
    {
        data = new byte[length];
        int count = 0;
        // Reads one byte per native call and stops at the first failure, returning how many bytes
        // were stored.
        while (count < length)
        {
            byte[] buffer = new byte[1];
            uint bytesRead = 0;
            int status = HidUartNative.HidUart_Read(_device, buffer, 1, ref bytesRead);
            int value = buffer[0];
            if (value != -1 && status == 0)
            {
                data[count++] = (byte)value;
            }
            else
            {
                Logger.Log("We could not read a byte from the input buffer.");
                break;
            }
        }

        return count;
    }

    public void HandleAck(HidPacket packet)
    {
        // Raised on the read task's thread with the sequence number from the header.
        OnAckReceived(this, new AckEventArgs(packet.SequenceNumber));
    }
}
