/*
 * Declares how device profiles are listed and turned into clients. An IRepositoryProvider maps an
 * IGroup2 to an IDeviceRepository. That repository's list and find calls return IDeviceProfile
 * sets, and its connect and open calls turn a single profile into an IDeviceClient. Profiles carry
 * a settable ParentId, and FindProfilesAsync takes a parent Guid with a recursive flag that
 * defaults to true.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using com.oblania.IoC;

public interface IDeviceProfile
{
	DateTime CreatedAt { get; set; }

	Boolean IsManaged { get; set; }

	Boolean IsEncrypted { get; set; }

	Boolean IsCompliant { get; set; }

	Boolean IsLocked { get; set; }

	String Name { get; set; }

	String Vendor { get; }

	Guid ProfileId { get; set; }

	String Platform { get; }

	Guid ParentId { get; set; }

	Boolean IsEnabled { get; set; }

	DeviceModels.DeviceFamilyType Family { get; }

	String OsVersion { get; }

	String Locale { get; }
}

/// <summary>
/// Default is the first member, so default(SortOrder) and unset fields equal SortOrder.Default.
/// </summary>
public enum SortOrder
{
	Default,
	Ascending,
	Descending
}

/// <summary>Lists device profiles and opens clients for them</summary>
public interface IDeviceRepository
{
	IGroup2 DefaultGroup { get; }

	Task<IEnumerable<IDeviceProfile>> RefreshProfilesAsync
		( IEnumerable<IDeviceProfile> profiles
		, CancellationToken cancellationToken = default(CancellationToken));

	/// <summary>
	/// The token comes before sortOrder, so choosing a sort order needs either a token argument,
	/// such as CancellationToken.None, or a named argument.
	/// </summary>
	Task<IEnumerable<IDeviceProfile>> ListAllProfilesAsync
		( CancellationToken cancellationToken = default(CancellationToken)
		, SortOrder sortOrder = SortOrder.Default);

	Task<IEnumerable<IDeviceProfile>> ListEnabledProfilesAsync
		( CancellationToken cancellationToken = default(CancellationToken)
		, SortOrder sortOrder = SortOrder.Default);

	Task<IEnumerable<IDeviceProfile>> ListManagedProfilesAsync
		( CancellationToken cancellationToken = default(CancellationToken)
		, SortOrder sortOrder = SortOrder.Default);

	Task<IEnumerable<IDeviceProfile>> FindProfilesAsync
		( Guid parentId
		, CancellationToken cancellationToken = default(CancellationToken)
		, SortOrder sortOrder = SortOrder.Default
		, Boolean recursive = true);

	Task<IEnumerable<IDeviceProfile>> FindProfilesByIdsAsync
		( IEnumerable<Guid> profileIds
		, CancellationToken cancellationToken = default(CancellationToken));

	/// <summary>
	/// ConnectProfileAsync and OpenProfileAsync share one signature, and load defaults to true in
	/// both.
	/// </summary>
	Task<IDeviceClient> ConnectProfileAsync
		( IDeviceProfile profile
		, CancellationToken cancellationToken = default(CancellationToken)
		, Boolean load = true);

	Task<IDeviceClient> OpenProfileAsync
		( IDeviceProfile profile
		, CancellationToken cancellationToken = default(CancellationToken)
		, Boolean load = true);

	String RepositoryName { get; }
}

public interface IRepositoryProvider
{
	IDeviceRepository GetRepository(IGroup2 group);
}
