/*
 * Writes a hub's pending object changes, then saves, reads back and publishes them, calling
 * VerifyPublished with one guid array between each stage. Writes and read-backs both run inside
 * the shared throttle. The keypad helper sends a Report logic action and verifies the device's
 * reply.
 */
using StatusCodes = EnumCodec;
using ActionDevice = InterfaceRecord;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using Oblania.Data.Entities;

public partial class SatelliteCloudPublisher : ICloudManager
{
	//
	public async Task UpdateObjectsForHub(DeviceGateway hub, CommandResult device, IEnumerable<Guid> guidSource)
	{
		// Materialized once so all four VerifyPublished calls see the same guids; a null source
		// stays null.
		var guidArray = guidSource != null ? guidSource.ToArray() : null;

		//deferred updates, refresh all objects now
		if (hub.HasPendingChanges)
		{
			using (await throttle.EnterAsync())
			{
				//
				var swatch = new Stopwatch();
				AppLog.Instance.Info("Updating all objects for hub {0}", new object[] { device.HubSerialNumber });

				//
				swatch.Start();
				await hub.WriteObjectsAsync();

				//
				swatch.Stop();
				AppLog.Instance.Info("Object update for hub {0} took {1:F1}s",
					new object[] { device.HubSerialNumber, swatch.Elapsed.TotalSeconds });
				// Cleared only after the write succeeds, so a throwing write leaves the changes
				// pending for the next call.
				hub.HasPendingChanges = false;
			}
		}
		else
		{
			//don't defer
			AppLog.Instance.Info("Object updates not deferred for hub {0}", new object[] { device.HubSerialNumber });
		}

		//
		VerifyPublished(hub, guidArray);
		await device.SaveObjectDatabaseAsync();

		//
		VerifyPublished(hub, guidArray);
		using (await throttle.EnterAsync())
		{
			await device.ReadBackAsync();
			await hub.ReadBackAsync();
		}

		//
		VerifyPublished(hub, guidArray);
		await hub.PublishObjectIdsAsync();

		//
		VerifyPublished(hub, guidArray);
	}

	async Task SetLampDimTime(SatelliteCloud satelliteCloud, Keypad keypad)
	{
		// Report action with an empty entry list, aimed at the keypad's logical address.
		var response = await publishContext[satelliteCloud].SetLogicAsync(new ChannelAddress(DeviceExtensions.ToDeviceParams(satelliteCloud)),
			new ActionDevice(StatusCodes.InterfaceType.KEYPAD, 0xffff, keypad.LogicalAddress),
			StatusCodes.TLogicAction.Report,
			new List<LogicEntry>());
		await ResponseVerificationExtensions.VerifyDeviceAsync(response, satelliteCloud);
	}
}
