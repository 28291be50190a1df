/*
 * Drives a HID-to-UART bridge through the static HID bindings as a PortController. Open finds and
 * opens a device, configures the UART and timeouts, then starts a long-running receive task, and
 * Close stops that task and releases the handle. Send frames each payload with a 0xCF lead byte, a
 * size byte and a big-endian endpoint. The receive task reads 4-byte headers: lead value 171
 * raises a status event, while 207 (0xCF) pulls Size more bytes and raises a frame event. _dispose
 * and _hidDevice are shared between the caller's thread and that task.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

public class HidUartTransport : PortController
{
    private const ushort vid = 0x10c4;
    private const ushort pid = 0x8a31;

    private bool _dispose = false;
    private Task _recieveTask;
    /// <summary>
    /// Null means Open searches device indices; otherwise this value is used as the index passed to
    /// HID.Open.
    /// </summary>
    private uint? _serialNumber = null;

    protected uint baudRate = 115200;

    private IntPtr _hidDevice = IntPtr.Zero;

    public HidUartTransport()
        : base()
    {
    }

    public HidUartTransport(uint deviceNumber)
        : this()
    {
        _serialNumber = deviceNumber;
    }

    public override void Dispose()
    {
        // This stops the receive loop and closes the handle through Close.
        _dispose = true;
        Close();
    }

    /// <summary>
    /// Configure and open the serial port that was set on construction. Throws appropriate exceptions if the device is not found or we fail to configure.
    /// </summary>
    public override void Open()
    {
        try
        {
            uint devCount = 0;
            HID.GetNumDevices(ref devCount, vid, pid);
            if (devCount == 0)
            {
                throw new Exception();
            }

            int result = 1;
            if (_serialNumber.HasValue)
            {
                result = HID.Open(ref _hidDevice, (uint)_serialNumber.Value, vid, pid);
            }
            else
            {
                // Tries indices 0 to 999 and keeps the first that opens. If none does, result
                // holds the last failing status and the check below throws
                // PortControllerDeviceNotFoundException.
                for (uint i = 0; i < 1000; ++i)
                {
                    result = HID.Open(ref _hidDevice, i, vid, pid);
                    if (result == HID.StatusOk)
                    {
                        break;
                    }
                }
            }

            if (result != HID.StatusOk)
            {
                throw new PortControllerDeviceNotFoundException();
            }

            // Configures eight data bits and no flow control at baudRate, which defaults to
            // 115200; any non-OK status aborts Open.
            if (HID.SetUartConfig(_hidDevice, baudRate, HID.DataBitsEight,
                            0, 0, HID.FlowNone) != HID.StatusOk)
            {
                throw new Exception();
            }

            if (HID.SetTimeouts(_hidDevice, uint.MaxValue, 1000) != HID.StatusOk)
            {
                throw new Exception();
            }

            // Reset before starting the task because Close or Dispose leaves it true, and the loop
            // would otherwise exit at once.
            _dispose = false;
            _recieveTask = Task.Factory.StartNew(this.threadReceiveHidUart, default(System.Threading.CancellationToken), TaskCreationOptions.LongRunning, TaskScheduler.Default);
        }
        catch (Exception ex)
        {
            // Every failure in the block, including the not-found case, is logged here and
            // rethrown to the caller.
            Logger.Instance.Write("Failed to open serial port. Aborting.", new object[0]);
            Logger.Instance.Write(ex.StackTrace, new object[0]);
            throw ex;
        }

        Logger.Instance.Write("Serial Port Open.", new object[0]);
    }

    /// <summary>
    /// Close the serial port if it is open.
    /// </summary>
    public override void Close()
    {
        _dispose = true;

        if (_recieveTask != null)
        {
            // Lowers the read timeout from the uint.MaxValue set in Open to 0, so the pending read
            // can return and the loop can see _dispose. It then waits for the task before the
            // handle is closed.
            HID.SetTimeouts(_hidDevice, 0, 1000);
            _recieveTask.Wait();
            _recieveTask = null;
        }

        if (_hidDevice != IntPtr.Zero)
        {
            HID.Close(_hidDevice);
            _hidDevice = IntPtr.Zero;
        }
    }

    /// <summary>
    /// Sends the provided data over the serial connection.
    /// </summary>
    /// <param name="data">The data to send.</param>
    public override void Send(List<byte> data)
    {
        Send(0, data);
    }

    /// <summary>
    /// Sends the provided data over the serial connection to the provided endpoint.
    /// Prepends CF and size automatically.
    /// </summary>
    /// <param name="endpoint">The endpoint to send the data to.</param>
    /// <param name="data">The data to send.</param>
    public override void Send(ushort endpoint, List<byte> data)
    {
        if (IsReady)
        {
            // Recorded before the header is inserted, so payloadLength is the payload count alone.
            messageId = endpoint;
            payloadLength = data.Count;

            //Prepend the container message type and data size.              
            data.Insert(0, 0xcf);
            // After the 0xCF insert, Count is one higher, so Count - 1 is the payload length
            // truncated to a byte. For example, a 10-byte payload to endpoint 0x0102 becomes CF 0A
            // 01 02 followed by the payload. The caller's list is modified in place.
            data.Insert(1, (byte)(data.Count - 1));
            data.InsertRange(2, ByteCodec.UInt16ToBigEndian(endpoint));

            try
            {
                uint bytesSent = 0;
                int result = HID.Write(_hidDevice, data.ToArray(), (uint)data.Count, ref bytesSent);
                if (result != HID.StatusOk || bytesSent != (uint)data.Count)
                {
                    Logger.Instance.Write("Error Writing data to serial port: status " + result + ", bytes written " + bytesSent, new object[0]);
                }
            }
            catch (Exception ex)
            {
                Logger.Instance.Write("Error Writing data to serial port: " + ex.Message, new object[0]);
            }
        }
        else
        {
            Logger.Instance.Write("ERROR: Sending data to device not present, ignoring request.", new object[0]);
        }
    }

    private void threadReceiveHidUart()
    {
        while (!_dispose)
        {
            try
            {
                int result;
                byte[] dataReceived = new byte[4];
                uint numBytesRead = 0;
                // Each pass reads a 4-byte header that HidPacket.Parse turns into LLP, EndPoint
                // and Size; LLP values other than 171 and 207 are dropped.
                result = HID.Read(_hidDevice, dataReceived, 4, ref numBytesRead);

                if (result == HID.StatusOk)
                {
                    HidPacket frame = HidPacket.Parse(dataReceived);

                    if (frame.LLP == 171)
                    {
                        RaiseMessage(frame);
                    }
                    else if (frame.LLP == 207)
                    {
                        recvOblaniaLLP(frame);
                    }
                }
                else if (result == HID.ReadTimedOut)
                {
                    Logger.Instance.Write("Serial Read timed out...", new object[0]);
                    HID.CancelIo(_hidDevice);
                }
                else
                {
                    Logger.Instance.Write("Serial read failed with status " + result + ". Receive loop stopped.", new object[0]);
                    break;
                }
            }
            catch (Exception ex)
            {
                Logger.Instance.Write("Exception in serial reading loop....", new object[0]);
                Logger.Instance.Write(ex.Message, new object[0]);
                Logger.Instance.Write(ex.StackTrace, new object[0]);
            }
            try
            {
                // CancelIo runs after every pass, success or failure, and any exception from it is
                // swallowed.
                HID.CancelIo(_hidDevice);
            }
            catch { }
        }
    }

    private void recvOblaniaLLP(HidPacket frame)
    {
        byte[] data;
        // Expects exactly frame.Size payload bytes. If fewer arrive, the frame is logged with its
        // zero-filled tail and no event is raised.
        int result = readFromSerialPort(frame.Size, out data);

        if (result == frame.Size)
        {
            RaiseMessageReceived(this, new FrameReceivedEventArgs(frame.EndPoint, data));
        }
        else
        {
            Logger.Instance.Write("ERROR: Not enough data to read in callback. Raw Data: " + BitConverter.ToString(data), new object[0]);
        }
    }

    private int readFromSerialPort(int size, out byte[] data)
    {
        data = new byte[size];

        int amountRead = 0;
        // Reads one byte per HID.Read call and stops at the first non-OK status. For example, for
        // size 5 with a failure on the third read, it returns 2 and data keeps zeros in its last
        // three slots.
        while (amountRead < size)
        {
            byte[] payload = new byte[1];
            uint payloadValue = 0;

            int result = HID.Read(_hidDevice, payload, 1, ref payloadValue);

            int value = (int)payload[0];

            if (value != -1 && result == HID.StatusOk)
            {
                data[amountRead++] = (byte)value;
            }
            else
            {
                Logger.Instance.Write("Readfromserialport: fail out on bad read result.", new object[0]);
                break;
            }
        };
        return amountRead;
    }

    public void RaiseMessage(HidPacket frame)
    {
        // Frames with LLP 171 carry no payload read here; only their EndPoint is reported, wrapped
        // in KeyPressArgs.
        RaiseStatusReceived(this, new KeyPressArgs(frame.EndPoint));
    }
}
