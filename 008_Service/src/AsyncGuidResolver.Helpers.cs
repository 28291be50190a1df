/*
 * Links each configured address to a configuration record on its matching device. ProcessAllAsync
 * pairs every address in config with a delivery result through BuildPair and runs MarkPairAsync on
 * all pairs at once. Each pair either reuses its first record or creates one, then takes the
 * account as owner, loads the record and saves the result. Static selectors and predicates are
 * shaped for LINQ queries, and nested types hold device-bound ids, errors and code sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

public partial class AsyncGuidResolver : IStateTracker {

	private static CacheEntry2 Identity(CacheEntry2 entry) {
		return entry;
	}
	private static CacheEntry GetPayload(CacheEntry entry) {
		return entry.Payload;
	}
	private static int GetLength(CacheEntry entry) {
		return entry.Header.Content.Length;
	}
	private static ushort GetCode(ItemGroup group) {
		return group.Code;
	}
	private static bool HasNonZeroCode(ChangeTarget target) {
		return target.Code != 0;
	}
	private static ushort GetSlotCode(ItemGroup group) {
		return group.Code;
	}
	/// <summary>
	/// Parent is null-checked before the cast; a non-null Parent that is not a Device throws
	/// InvalidCastException.
	/// </summary>
	private static bool IsActiveWithItems(ChildKey key) {
		return key.Parent != null && ((Device)key.Parent).IsActive && key.Groups.Any();
	}
	private static bool HasItems(ControlAlias alias) {
		return alias.Source != null && ((ControlItem)alias).Groups.Any();
	}
	private static HashSet<ushort> GetCodes(KeySet set) {
		return set.Codes;
	}
	private static KeySet SelectSelf(KeySet set) {
		return set;
	}
	private static HashSet<ushort> GetGroupKey(IGrouping<HashSet<ushort>, KeySet> grouping) {
		return grouping.Key;
	}
	private static IEnumerable<ItemGroup> GetChildren(ChildKey key) {
		return key.Children;
	}
	private static ushort GetRawCode(ItemGroup group) {
		return group.Code;
	}
	/// <summary>
	/// IsFaulted is tested first, so Exception is not null when its first inner exception is
	/// checked.
	/// </summary>
	private static bool IsFaultedWithFault(Task task) {
		return task.IsFaulted && task.Exception.InnerException is ErrorCollectionException;
	}
	/// <summary>
	/// Expects a task that passed IsFaultedWithFault; otherwise the as cast yields null and reading
	/// Errors throws.
	/// </summary>
	private static IEnumerable<ErrorInfo> GetFaultEntries(Task task) {
		return (task.Exception.InnerException as ErrorCollectionException).Errors;
	}

	private static async Task MarkPairAsync(KeyValuePair<AddressRecord, DeliveryResult> pair) {
		// First throws when no DeviceItem on the site has this account's OwnerId; the is test
		// keeps the as cast from returning null.
		DeviceItem item = ((IEnumerable<Device>)pair.Key.Site.Devices).First(d => d is DeviceItem && d.OwnerId == ((AccountInfo)pair.Key).Id) as DeviceItem;
		AddressRecord key = pair.Key;
		ConfigRecord firstEntry = ((DeviceChildCollection)pair.Value).Records.FirstOrDefault();
		if (firstEntry != null) {
			item.ConfigId = ((Entity)((DeviceChildCollection)pair.Value).Records.First()).Id;
		} else {
			// Parse throws on non-numeric or out-of-range text, such as a Channel of "300", which
			// is above the byte limit of 255.
			firstEntry = await ((DeviceChildCollection)pair.Value).CreateRecordAsync(ResourceStrings.GetString(32513), byte.Parse(key.Channel), ushort.Parse(key.Address), DeviceEncoder.Resolve(key.DeviceType).Flags, ((AccountInfo)pair.Key).Id, default(CancellationToken));
			item.ConfigId = ((Entity)firstEntry).Id;
		}
		((Entity)firstEntry).OwnerId = ((AccountInfo)key).Id;
		await ((ChildLoader)firstEntry).LoadAsync(default(CancellationToken));
		await pair.Value.UpdateAsync(default(CancellationToken));
	}

	private async Task ProcessAllAsync() {
		IEnumerable<KeyValuePair<AddressRecord, DeliveryResult>> pairs = config.Addresses.Select<AddressRecord, KeyValuePair<AddressRecord, DeliveryResult>>(BuildPair);
		// Each MarkPairAsync starts only when WhenAll enumerates this lazy sequence; if any of
		// them fail, awaiting rethrows the first exception.
		IEnumerable<Task> tasks = pairs.Select<KeyValuePair<AddressRecord, DeliveryResult>, Task>(MarkPairAsync);
		await Task.WhenAll(tasks);
	}

	private class ConnectionTarget {
		private DeviceItem target;
		private List<Guid> itemIds;
		public ConnectionTarget(DeviceItem item, List<Guid> ids) {
			Target = item;
			ItemIds = ids;
		}
		public DeviceItem Target {
			get {
				return target;
			}
			set {
				target = value;
			}
		}
		public List<Guid> ItemIds {
			get {
				return itemIds;
			}
			set {
				itemIds = value;
			}
		}
	}
	private class ItemProcessingException : Exception {
		private DeviceItem target;
		private ErrorCollectionException fault;
		public ItemProcessingException(DeviceItem item, ErrorCollectionException error) {
			Target = item;
			Fault = error;
		}
		public DeviceItem Target {
			get {
				return target;
			}
			set {
				target = value;
			}
		}
		public ErrorCollectionException Fault {
			get {
				return fault;
			}
			set {
				fault = value;
			}
		}
	}
	internal class KeySet {
		private HashSet<ushort> codes;
		private HashSet<ChildKey> owners;
		public HashSet<ushort> Codes {
			get {
				return codes;
			}
			set {
				codes = value;
			}
		}
		public HashSet<ChildKey> Owners {
			get {
				return owners;
			}
			set {
				owners = value;
			}
		}
		/// <summary>
		/// A new set starts with its creating key as the only owner and no codes.
		/// </summary>
		public KeySet(ChildKey owner) {
			Codes = new HashSet<ushort>();
			Owners = new HashSet<ChildKey>(){owner};
		}
	}
}
