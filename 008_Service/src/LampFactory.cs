/*
 * Builds a Linear lamp for one satellite channel from a group packet's destination address, and a
 * TimeStamp holding the current local date and time.
 */
using System;
using Oblania.Data.Entities;

public static class LampFactory
{
    public static Lamp CreateLinearLamp(Satellite satellite, GroupItem packet, int channel)
    {
        // The lamp shares the satellite's Location and links back to it. Its LongAddress is the
        // packet's hex destination address converted to bytes.
        Lamp clone = new Lamp(satellite.Location)
        {
            DeviceType = global::Oblania.Controller.Controller.DeviceTypes.Linear,
            LongAddress = AddressConverter.HexStringToByte(packet.Payload.DeviceSpecificHeader.DestinationAddress.Value),
            LampType = LampKind.Linear,
            Channel = channel,
            Satellite = satellite
        };

        return clone;
    }

    public static TimeStamp CreateCurrentTimeMessage()
    {
        DateTime now = DateTime.Now;
        TimeStamp time = new TimeStamp();
        DateInfo date = new DateInfo();
        // The year is years past 2000 with no wrap, unlike SetTime, so 2024 gives 24.
        date.year = (byte)(now.Year - 2000);
        date.month = (byte)now.Month;
        date.day = (byte)now.Day;
        date.dayOfWeek = (byte)now.DayOfWeek;
        time.date = date;
        time.hours = (byte)now.Hour;
        time.minutes = (byte)now.Minute;
        time.seconds = (byte)now.Second;

        return time;
    }
}
