/*
 * Keeps at most one open SessionConnection to a supported USB device and replaces it as WMI events
 * report device insertion, removal or a native controller arriving, and as the system resumes from
 * sleep. Start and StartAsync open the first supported active device, while StartSession and
 * StartSessionAsync take a session supplied by the caller. The event handlers and the reconnect
 * loop change activeSession only while holding a lock on this object; Start, Stop and the
 * StartSession methods do not take that lock. After a resume the session is torn down and a
 * background loop polls for a device once a second, trying up to 30 times.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Management;
using Microsoft.Win32;
using System.Runtime.CompilerServices;

/// <summary>
/// Watches for supported USB devices and manages the session to them.
/// </summary>
public class DeviceWatcher : SessionEventSource
{
	/// <summary>
	/// Number of reconnect attempts in ReconnectAsync, one second apart, so about 30 seconds in
	/// all.
	/// </summary>
	private const int CONNECTION_ATTEMPTS = 30;

	// These hardware monitors detect the appearance or disappearance
	// of a supported USB device.
	private object DetachEventWatcher;
	private object AttachEventWatcher;
	private object NativeEventWatcher;

	protected SessionConnection activeSession;

	public override StackSessionBase GetStackSession()
	{
		return activeSession;
	}

	public DeviceWatcher(bool isMonitoring = false)
	{
		// A monitoring instance registers no watchers and no power handler, so it reacts to no
		// device or power events.
		if (isMonitoring)
			return;

		// setup USB event watchers.
		// (inserted)
		UsbDeviceManager.CreateUSBDeviceInsertionWatcher(ref this.AttachEventWatcher, new EventArrivedEventHandler(this.OnUSBDeviceAdded));

		// (removed)
		UsbDeviceManager.CreateUSBDeviceRemovalWatcher(ref this.DetachEventWatcher, new EventArrivedEventHandler(this.OnUSBDeviceRemoved));

		// (native controller-specific)
		UsbDeviceManager.CreateNativeControllerInsertionWatcher(ref this.NativeEventWatcher, new EventArrivedEventHandler(this.OnNativeControllerArrived));

		UsbDeviceManager.RegisterPowerModeChanged(new PowerModeChangedEventHandler(this.OnPowerModeChanged));
	}

	/// <summary>
	/// Verify the monitoring has stopped or
	/// force it to stop manually.
	/// </summary>
	public override void Stop()
	{
		UsbDeviceManager.StopListen(ref this.AttachEventWatcher);
		UsbDeviceManager.StopListen(ref this.DetachEventWatcher);
		UsbDeviceManager.StopListen(ref this.NativeEventWatcher);

		if (this.activeSession != null)
		{
			this.activeSession.Close();
			this.activeSession.Dispose();
			this.activeSession = null;
		}
	}

	/// <summary>
	/// Opens a session to the first supported device, if any.
	/// </summary>
	public override void Start()
	{
		this.activeSession = this.CreateSession();
		if (this.activeSession != null)
		{
			try
			{
				this.activeSession.Open();
				// activeState is set only after Open succeeds; if no supported device is found,
				// activeSession is null and activeState is left unchanged.
				this.activeState = true;
			}
			catch (Exception ex)
			{
				this.activeState = false;
				throw ex;
			}
		}
	}

	/// <summary>
	/// Opens a session to the first supported device, if any.
	/// </summary>
	/// <returns></returns>
	public override async Task StartAsync()
	{
		// Same flow as Start, but awaits the open; activeState becomes true only after OpenAsync
		// completes.
		this.activeSession = this.CreateSession();
		if (this.activeSession != null)
		{
			try
			{
				await this.activeSession.OpenAsync();
				this.activeState = true;
			}
			catch (Exception ex)
			{
				this.activeState = false;
				throw ex;
			}
		}
	}

	public override void StartSession(StackSessionBase session)
	{
		// A session of any other type yields null and is ignored; unlike Start, activeState is set
		// before the session opens.
		this.activeSession = session as SessionConnection;
		if (this.activeSession != null)
		{
			this.activeState = true;
			this.activeSession.Open();
		}
	}

	public override async Task StartSessionAsync(StackSessionBase session)
	{
		this.activeSession = session as SessionConnection;
		if (this.activeSession == null)
			return;

		this.activeState = true;
		await this.activeSession.OpenAsync();
	}

	/// <summary>
	/// Answers whether or not the identified usb device is the one of the active session.
	/// </summary>
	/// <param name="deviceInfo"></param>
	/// <returns></returns>
	private bool IsActiveDevice(SessionConfig deviceInfo)
	{
		if (deviceInfo == null)
			return false;

		if (this.activeSession == null)
			return false;

		return deviceInfo.DeviceId == this.activeSession.Config.DeviceId;
	}

	/// <summary>
	/// Answers whether or not the device is a supported controller.
	/// </summary>
	/// <param name="deviceInfo"></param>
	/// <returns></returns>
	private bool IsSupportedDevice(SessionConfig deviceInfo)
	{
		if (deviceInfo == null)
			return false;

		// Native controllers are accepted without checking the description; other devices must
		// have a description containing the resolved string.
		if (deviceInfo.IsNativeController)
			return true;

		if (deviceInfo.Description == null)
			return false;

		return deviceInfo.Description.Contains(StringTable.Resolve(32381));
	}

	public SessionConnection FindSession(string name)
	{
		// Matches against every collected device rather than only the active ones; an exception
		// from the SessionConnection constructor is not caught here.
		IEnumerable<SessionConfig> allDevices = UsbDeviceManager.CollectAllDevices();

		return allDevices
			.Where(device => this.IsSupportedDevice(device) && device.Name == name)
			.Select(device => new SessionConnection(device))
			.FirstOrDefault();
	}

	/// <summary>
	/// Attempts to provide a session to the first supported device.
	/// </summary>
	/// <returns></returns>
	public SessionConnection CreateSession()
	{
		IEnumerable<SessionConfig> allDevices = UsbDeviceManager.GetAllActiveDevices();

		// A device whose SessionConnection constructor throws is skipped and the next supported
		// device is tried.
		foreach (SessionConfig device in allDevices.Where(device => this.IsSupportedDevice(device)))
		{
			try
			{
				return new SessionConnection(device);
			}
			catch
			{
			}
		}

		return null;
	}

	public bool ContainsDevice(SessionConfig deviceInfo)
	{
		if (deviceInfo == null)
			return false;

		IEnumerable<SessionConfig> allDevices = UsbDeviceManager.GetAllActiveDevices();

		foreach (SessionConfig device in allDevices)
		{
			// Matches by DeviceId only, skipping null entries and entries without an id.
			if (device != null && device.DeviceId != null && device.DeviceId == deviceInfo.DeviceId)
				return true;
		}

		return false;
	}

	private void OnPowerModeChanged(object sender, PowerModeChangedEventArgs e)
	{
		// Only a resume is handled; any other power mode change is ignored.
		if (e.Mode == PowerModes.Resume)
		{
			if (this.GetStackSession() != null)
			{
				lock (this)
				{
					this.activeSession.Close();
					this.activeSession.Dispose();
					this.activeSession = null;
				}

				// Not awaited, so the handler returns at once and OnStateChanged is raised before
				// reconnecting ends.
				this.ReconnectAsync();
			}

			this.OnStateChanged();
		}
	}

	/// <summary>
	/// Tries repeatedly to open a session to a supported device.
	/// </summary>
	/// <returns></returns>
	private async Task ReconnectAsync()
	{
		for (int attempt = 0; attempt < CONNECTION_ATTEMPTS; attempt++)
		{
			try
			{
				// The lock covers one attempt only, since await cannot occur inside a lock; the
				// Task.Delay happens outside it.
				lock (this)
				{
					// Stops if another path, such as a device insertion event, has already set a
					// session.
					if (this.activeSession != null)
						return;

					this.activeSession = this.CreateSession();
					if (this.activeSession != null)
					{
						try
						{
							this.activeSession.Open();
						}
						catch
						{
							this.activeSession.Dispose();
							this.activeSession = null;
							// Rethrows to the outer handlers so the failed attempt is logged by
							// its number before the next delay.
							throw;
						}
						this.OnSessionActivated(this.activeSession);
						return;
					}
				}
			}
			catch (SessionException)
			{
				Logger.Instance.Write(StringTable.Resolve(32324), new object[] { attempt });
			}
			catch (Exception ex)
			{
				Logger.Instance.Write(StringTable.Resolve(32489), new object[] { attempt });
				Logger.Instance.Write(ex.ToString(), new object[0]);
			}

			await Task.Delay(1000);
		}

		// Raised with the current activeSession once every attempt has failed.
		this.OnSessionDeactivated(this.activeSession);
	}

	private void OnUSBDeviceAdded(object sender, EventArrivedEventArgs e)
	{
		lock (this)
		{
			// A new device is ignored while any session is active.
			if (this.activeSession != null)
			{
				// no-op
				return;
			}

			SessionConfig deviceInfo = UsbDeviceManager.GetUSBDeviceInfo(e);

			// The device must be in the active device list as well as supported; otherwise
			// OnSessionAdded is raised with null.
			if (this.ContainsDevice(deviceInfo) && this.IsSupportedDevice(deviceInfo))
			{
				this.activeSession = new SessionConnection(deviceInfo);
				try
				{
					this.activeSession.Open();
				}
				catch (Exception ex)
				{
					// On a failed open the session is dropped and logged, and no activation is
					// raised.
					this.activeSession.Dispose();
					this.activeSession = null;
					Logger.Instance.Write(ex.ToString(), new object[0]);
					return;
				}
				this.OnSessionActivated(this.activeSession);
			}

			else
			{
				this.OnSessionAdded(null);
			}
		}
	}

	private void OnNativeControllerArrived(object sender, EventArrivedEventArgs e)
	{
		lock (this)
		{
			SessionConfig deviceInfo = UsbDeviceManager.GetUSBDeviceInfo(e);

			// If the arriving controller is already the active device, its session is torn down so
			// it can be detected again below.
			if (this.GetStackSession() != null && this.IsActiveDevice(deviceInfo))
			{
				// remove and redetect.
				this.OnSessionDeactivated(this.activeSession);
				this.activeSession.Close();
				this.activeSession.Dispose();
				this.activeSession = null;
			}

			// Support is not checked here; any listed device replaces the current session, and
			// OnSessionActivated is raised before Open is called.
			if (this.ContainsDevice(deviceInfo))
			{
				if (this.activeSession != null)
				{
					this.OnSessionDeactivated(this.activeSession);
					this.activeSession.Close();
					this.activeSession.Dispose();
				}
				this.activeSession = new SessionConnection(deviceInfo);
				this.OnSessionActivated(this.activeSession);
				this.activeSession.Open();
			}
		}
	}

	private void OnUSBDeviceRemoved(object sender, EventArrivedEventArgs e)
	{
		lock (this)
		{
			if (this.GetStackSession() == null)
				return;

			// Only removal of the active device, matched by DeviceId, is handled.
			if (this.GetStackSession() != null && this.IsActiveDevice(UsbDeviceManager.GetUSBDeviceInfo(e)))
			{
				this.OnSessionDeactivated(this.activeSession);
				this.activeSession.Dispose();
				this.activeSession = null;

				// A second deactivation is raised for a temporary session built from the removed
				// device's info, which is then disposed.
				SessionConnection removedSession = new SessionConnection(UsbDeviceManager.GetUSBDeviceInfo(e));
				this.OnSessionDeactivated(removedSession);
				removedSession.Dispose();
			}
		}
	}
}
