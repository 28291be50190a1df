/*
 * Awaits a GenericHandler and turns an unsuccessful result into a ProvisioningException that names
 * the failed command, for either a whole location or a single device. Both public methods go
 * through VerifyResponseAsync. It takes the command name from the sent write packet, or failing
 * that the read packet. It then picks the error by whether the message went out over serial and
 * whether a device was given.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Oblania.Controller.Response;
using Oblania.Data.Entities;
using Oblania.UI.Reporting;

public static class ResponseVerificationExtensions
{
    public static async Task VerifyLocationAsync(this GenericHandler handler, Location location)
    {
        await VerifyResponseAsync(handler, null, location);
    }

    public static async Task VerifyDeviceAsync(this GenericHandler handler, Device device)
    {
        await VerifyResponseAsync(handler, device, device.Location);
    }

    private static async Task VerifyResponseAsync(GenericHandler handler, Device device, Location location)
    {
        // Awaiting first means the success and status checks read a completed handler. A fault
        // raised by this await happens before the try, so it is not wrapped.
        await handler;

        try
        {
            if (!handler.WasSuccessful())
            {
                string command = "UnknownOpcode";
                if (handler.SentPacket != null)
                {
                    if (handler.SentPacket.WritePacket != null)
                        command = handler.SentPacket.WritePacket.CommandToSend.ToString();
                    else if (handler.SentPacket.ReadPacket != null)
                        command = handler.SentPacket.ReadPacket.CommandToSend.ToString();
                }

                // For a serial send failure, a SatelliteCloud device is reported as it is.
                // Otherwise the report uses the location's provisioned device matching the
                // sender's LongAddress, or a new Device when there is no sender.
                if (!handler.MessageSentOverSerial)
                    throw new ProvisioningException(new DongleCommunicationError<Device>(device is SatelliteCloud ? device : (handler.Sender == null ? new Device() : location.ProvisionedDevices.FirstOrDefault(dev => dev.LongAddress == handler.Sender.LongAddress)), "SerialMessageSendFail:  Command = " + command));

                if (device == null)
                    throw new ProvisioningException(new MessageFailure("Command: " + command, handler.Status.oblaniaStatus.ToString()));
                
                throw new ProvisioningException(new MessageFailure<Device>(device, "Command: " + command, handler.Status.oblaniaStatus.ToString()));
            }
        }
        catch (ProvisioningException)
        {
            // Errors built above pass through unchanged. Any other exception raised while
            // inspecting the handler becomes a MessageFailure carrying its message.
            throw;
        }
        catch (Exception ex)
        {
            throw new ProvisioningException(new MessageFailure<Device>(device, "Command failed, and checking why resulted in an exception: " + ex.Message, ""));
        }
    }
}
