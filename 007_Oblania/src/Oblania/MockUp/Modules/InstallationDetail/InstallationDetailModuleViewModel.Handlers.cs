/*
 * Handlers that the installation-detail view model runs for commands, messenger messages and
 * dongle events, mostly by setting bindable flags that show or hide prompts. The two
 * channel-change starters share one prompt path, and LoadChannelOptions builds the channel list
 * that path offers. Three methods record how a device replacement ended, each clearing
 * IsReplacingDevice first. Every command handler here forwards to a method of the same class.
 */
using GalaSoft.MvvmLight;
using Oblania.Data.Entities;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Data;
using GroupTypes = Oblania.Data.GroupType;

namespace Oblania.MockUp.Modules.InstallationDetail
{
	public partial class InstallationDetailModuleViewModel : ViewModelBase, IInstallationDetailCommands, IViewModel
	{
		private void ShowReplaceDevicePrompt()
		{
			PromptReplaceDevice = true;
		}

		private void OnEmptyAction()
		{
		}

		/// <summary>
		/// Clears isChangingChannel, then opens the channel prompt, or the firmware-upgrade prompt
		/// when LocationRules rejects a channel change for this location. Multipan-capable
		/// locations start with no satellite cloud selected, while others enable the change at
		/// once. AvailableSatelliteClouds is re-raised so the prompt's list refreshes.
		/// </summary>
		private void BeginChannelChange()
		{
			isChangingChannel = false;
			if (LocationRules.SupportsChannelChange(location))
			{
				PromptChangeChannel = true;
				if (location.IsMultipanCapable)
				{
					SelectedSatelliteCloud = null;
				}
				else
				{
					EnableChangeChannel = true;
				}
				RaisePropertyChanged(() => AvailableSatelliteClouds);
				return;
			}
			PromptChangeChannelFirmwareUpgrade = true;
		}

		private void HideChannelPrompts()
		{
			PromptChangeChannel = false;
			PromptChangeChannelFirmwareUpgrade = false;
		}

		/// <summary>
		/// Identical to BeginChannelChange except that isChangingChannel is set true, so an edit to
		/// either branch must be mirrored in the other.
		/// </summary>
		private void BeginChannelChangeUpdating()
		{
			isChangingChannel = true;
			if (LocationRules.SupportsChannelChange(location))
			{
				PromptChangeChannel = true;
				if (location.IsMultipanCapable)
				{
					SelectedSatelliteCloud = null;
				}
				else
				{
					EnableChangeChannel = true;
				}
				RaisePropertyChanged(() => AvailableSatelliteClouds);
				return;
			}
			PromptChangeChannelFirmwareUpgrade = true;
		}

		/// <summary>
		/// deviceSettings is only reset here, and unlike the other two children it is cleaned up
		/// solely in CleanupChildViewModels.
		/// </summary>
		private void ActivateChildViewModels()
		{
			deviceSettings.ResetState();
			pointConsumerSettings.Activate();
			analogIoSettings.Initialize();
		}

		/// <summary>Lets go of what ActivateChildViewModels read; the next tab shown reads it again.</summary>
		private void DeactivateChildViewModels()
		{
			pointConsumerSettings.Cleanup();
			analogIoSettings.Cleanup();
		}

		/// <summary>
		/// Final teardown of every child; the organization and control view models are null-checked
		/// because they can be absent.
		/// </summary>
		private void CleanupChildViewModels()
		{
			deviceSettings.Cleanup();
			pointConsumerSettings.Cleanup();
			analogIoSettings.Cleanup();
			OrganizationViewModel?.Cleanup();
			controlViewModel?.Cleanup();
		}

		private void MarkReplaceSuccessful()
		{
			IsReplacingDevice = false;
			RequireReplaceRetry = false;
			// A DMX publish is needed only for a non-multipan location whose firmware is current;
			// a multipan location or outdated firmware gives false.
			if (location.IsMultipanCapable || !LocationRules.IsFirmwareCurrent(location))
			{
				ReplacementDeviceNeedsDMXPublish = false;
			}
			else
			{
				ReplacementDeviceNeedsDMXPublish = true;
			}
			IsReplaceSuccessful = true;
		}

		/// <summary>
		/// Ends the replace attempt and shows status as the reason a retry is needed.
		/// </summary>
		private void MarkReplaceRetry(string status)
		{
			IsReplacingDevice = false;
			RetryReplaceText = status;
			RequireReplaceRetry = true;
		}

		private void MarkRepublishFailed()
		{
			IsReplacingDevice = false;
			ReplaceRepublishFail = true;
		}

		private void SetReplacingText(string status)
		{
			ReplacingText = status;
		}

		private void NotifyResult(bool result)
		{
			// Copying the delegate to a local before the null check keeps a concurrent unsubscribe
			// from causing a null invocation; the two notifiers below use the same pattern.
			System.Action<bool> action = OnResult;
			if (action == null)
			{
				return;
			}
			action(result);
		}

		private void ReleaseDevice(MessageDefinitions.LocationChangedMessage message)
		{
			// The message content is ignored, and any location-changed message releases the
			// devices of the location currently held.
			LocationRules.ReleaseDevices(location);
		}

		private void NotifyLocationSelected()
		{
			System.Action<Location> action = LocationCallback;
			if (action == null)
			{
				return;
			}
			action(location);
		}

		private void NotifyCompleted()
		{
			System.Action completedCallback = CompletedCallback;
			if (completedCallback == null)
			{
				return;
			}
			completedCallback();
		}

		private void ShowFileWriteError()
		{
			PromptFileWriteError = true;
		}

		private void ClearFileWriteError()
		{
			PromptFileWriteError = false;
		}

		/// <summary>
		/// Preferred channels come first, then the rest in ascending order. Edge gives 15, 20, 25,
		/// 11–14, 16–19, 21–24. A satellite cloud installation omits 15 and gives 20, 25, 11–14,
		/// 16–19, 21–24. Any other type gives 20, 25, then 11–19 and 21–24.
		/// </summary>
		private void LoadChannelOptions()
		{
			var zigBeeChannels = new List<ChannelInfo>();

			if (location.Type == InstallationTypes.Edge)
			{
				zigBeeChannels.Add(new ChannelInfo(15, "Channel 15"));
			}

			zigBeeChannels.Add(new ChannelInfo(20, "Channel 20"));
			zigBeeChannels.Add(new ChannelInfo(25, "Channel 25"));

			for (int channel = 11; channel <= 25; channel++)
			{
				// The Count check keeps the preferred channels added above from appearing twice.
				if (zigBeeChannels.Count(channelInList => channelInList.Channel == channel) == 0 && !(channel == 15 && location.Type == InstallationTypes.SatelliteCloudInstallation))
				{
					zigBeeChannels.Add(new ChannelInfo(channel, "Channel " + channel));
				}
			}

			AvailableChannels = new ListCollectionView(zigBeeChannels);

			// When grouping is unavailable the problem is logged as an exception event and
			// SelectedChannel keeps its previous value.
			if (AvailableChannels.GroupDescriptions == null)
			{
				persistenceService.CreateEvent(Event.EventTypes.Exception, "Zigbee channel descriptions unexpectedly null.");
				return;
			}

			AvailableChannels.GroupDescriptions.Add(new PropertyGroupDescription("Channel", new ChannelCategoryConverter()));
			// Defaults to the first preferred channel: 15 for Edge, 20 otherwise.
			SelectedChannel = location.Type == InstallationTypes.Edge ? 15 : 20;
		}

		private void OpenSupportPage()
		{
			// A failure to launch the browser is swallowed, so the command never throws.
			try
			{
				Process.Start("http://www.oblania.example/support/");
			}
			catch
			{
			}
		}

		private void OnDongleDisconnected(object sender, DongleEventArgs e)
		{
			ZigbeeDongleDisconnected = true;
		}

		private void OnConnecting(object sender, EventArgs e)
		{
			IsConnecting = true;
		}

		/// <summary>
		/// The target, matched by Id, is removed from every master group, and for standard groups
		/// also from each analog IO configuration of each satellite. Removal waits until the inner
		/// loop ends so the collection being enumerated isn't changed mid-loop. If several entries
		/// share the Id, only the last match in each container is removed.
		/// </summary>
		private void RemoveGroupTargets(MessageDefinitions.ContentTargetSelectedMessage message)
		{
			ContentTarget targetToRemove;
			foreach (MasterGroup masterGroup in location.MasterGroups)
			{
				targetToRemove = null;
				foreach (ContentTarget target in masterGroup.Groups)
				{
					if (target.Id == message.Target.Id)
					{
						targetToRemove = target;
					}
				}
				if (targetToRemove != null)
				{
					masterGroup.RemoveTarget(targetToRemove);
				}
			}

			Group groupToRemove;
			if (message.Target.GroupType == GroupTypes.Standard)
			{
				foreach (Satellite satellite in location.Satellites)
				{
					foreach (AnalogIoConfiguration configuration in satellite.AnalogIoConfigurations)
					{
						groupToRemove = null;
						foreach (Group group in configuration.Targets)
						{
							if (group.Id == message.Target.Id)
							{
								groupToRemove = group;
							}
						}
						if (groupToRemove != null)
						{
							configuration.RemoveContentTargets(new List<ContentTarget> { groupToRemove });
						}
					}
				}
			}
		}

		private void HandleExceptionEvent(MessageDefinitions.ExceptionMessage message)
		{
			persistenceService.CreateExceptionEvent(message.Error, location, "");
		}

		private void SetSidebarMode(MessageDefinitions.SidebarModeMessage message)
		{
			sidebarMode = message.Mode;
		}

		/// <summary>
		/// A ResumeMessage ends group testing and a PauseMessage starts it.
		/// </summary>
		private void StopTesting(MessageDefinitions.ResumeMessage message)
		{
			IsTestingGroup = false;
		}

		private void StartTesting(MessageDefinitions.PauseMessage message)
		{
			IsTestingGroup = true;
		}

		private void HandleUnusedEventA(MessageDefinitions.LightContentMessage message)
		{
		}

		private void HandleUnusedEventB(MessageDefinitions.NotificationMessage message)
		{
		}

		/// <summary>
		/// A failed validation raises the file-write error prompt, but success leaves
		/// PromptFileWriteError unchanged, so only ClearFileWriteError resets it.
		/// </summary>
		public void ValidateLocation(Location locationToValidate, string filePath)
		{
			LocationValidator validator = new LocationValidator();
			if (!validator.Validate(locationToValidate, filePath))
			{
				ShowFileWriteError();
			}
		}

		private static bool IsCloudProvisioned(SatelliteCloud satelliteCloud)
		{
			return satelliteCloud.IsProvisioned;
		}

		/// <summary>
		/// Runs ExportCsv, and CanExecuteRefresh enables it only while IsLocationReady returns
		/// true.
		/// </summary>
		private void HandleRefreshCommand(object parameter)
		{
			ExportCsv();
		}

		private void HandleShowReplacePrompt(object parameter)
		{
			ShowReplaceDevicePrompt();
		}

		private void HandleConfirmReplace(object parameter)
		{
			ConfirmReplaceDevice();
		}

		private bool CanExecuteRefresh(object parameter)
		{
			return IsLocationReady();
		}

		private void HandleBeginReplace(object parameter)
		{
			BeginReplaceDevice();
		}

		private void HandleProcessRetry(object parameter)
		{
			ProcessReplaceRetry();
		}

		private void HandleRetryCommand(object parameter)
		{
			UpdateSyncState();
		}

		/// <summary>
		/// The only handler here that passes its command parameter on.
		/// </summary>
		private void HandleSwitchCommand(object parameter)
		{
			OnObliterate(parameter);
		}

		private void HandleDongleCommand(object parameter)
		{
			ShowUpdatePrompt();
		}

		private void HandleLoadCommand(object parameter)
		{
			OnPromptDismissed();
		}

		private void HandleSaveCommand(object parameter)
		{
			ToggleRemoteAccess();
		}

		/// <summary>
		/// Enables the save command, which toggles remote access, through CanToggleRemoteAccess.
		/// </summary>
		private bool CanSaveCommand(object parameter)
		{
			return CanToggleRemoteAccess();
		}

		private void HandleBeginChannelChange(object parameter)
		{
			BeginChannelChange();
		}

		private void HandleHideChannelPrompts(object parameter)
		{
			HideChannelPrompts();
		}

		private void HandleSwitchChannel(object parameter)
		{
			SkipChannelChange();
		}

		private void HandleBeginChannelUpdating(object parameter)
		{
			BeginChannelChangeUpdating();
		}

		private void HandleApplyChannel(object parameter)
		{
			ApplyChannelChange();
		}

		/// <summary>
		/// Page commands map to sync steps: open clears the error and success flags, close
		/// continues without sync, and reset reruns the sync check.
		/// </summary>
		private void HandleOpenPage(object parameter)
		{
			ClearErrorAndSuccessFlags();
		}

		private void HandleClosePage(object parameter)
		{
			ContinueWithoutSync();
		}

		private void HandleResetPage(object parameter)
		{
			RetrySyncCheck();
		}
	}
}
