/*
 * Declares, in the com.oblania.IoC namespace, the remote-session contract and the factory that
 * yields sessions. An ISessionFactory opens, creates or clones IRemoteSession objects and lists
 * them in Sessions; IDeviceClient implements that factory. A session exposes its contents, such as
 * items, folders, attachments, documents, bookmarks, invitations, revisions, workspaces and tag
 * sets, through get-only IEnumerable properties. Many of these kinds have paired async create and
 * delete calls. Every async call takes an optional CancellationToken that defaults to one that
 * never cancels.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;

namespace com.oblania.IoC;

/// <summary>Session with a remote endpoint and the items, folders and documents it holds</summary>
public interface IRemoteSession : ISynchronizable, IIdentified, INotifyPropertyChanged
{
	String DisplayName { get; set; }

	Guid SessionId { get; set; }

	Int32 Version { get; }

	String Endpoint { get; set; }

	Int32 Port { get; set; }

	Double UploadProgress { get; }

	Double DownloadProgress { get; }

	Boolean IsConnected { get; }

	Double LastLatency { get; }

	Double AverageLatency { get; }

	Boolean IsAuthenticated { get; }

	Boolean IsMuted { get; set; }

	Boolean IsVisible { get; set; }

	Int32 Priority { get; set; }

	String Title { get; set; }

	String Description { get; set; }

	Int32 MaxRetries { get; set; }

	/// <summary>
	/// ActiveItems and ArchivedItems both hold ISection, as do Folders and ArchivedFolders for
	/// IFolder; ArchiveItemsAsync and RestoreItemsAsync take ISection sets.
	/// </summary>
	IEnumerable<ISection> ActiveItems { get; }

	IEnumerable<ISection> ArchivedItems { get; }

	IEnumerable<IFolder> Folders { get; }

	IEnumerable<IFolder> ArchivedFolders { get; }

	IEnumerable<IDocument> Attachments { get; }

	IEnumerable<INamedItem> Documents { get; }

	IEnumerable<ITimedEvent> AuditEntries { get; }

	IEnumerable<IHasRoot> Comments { get; }

	IEnumerable<String> TagNames { get; }

	/// <summary>
	/// Searches tag names by query asynchronously, alongside the synchronous TagNames property.
	/// </summary>
	Task<IEnumerable<String>> FindTagNamesAsync
		( String query
		, CancellationToken cancellationToken = default(CancellationToken));

	IEnumerable<IRange> Bookmarks { get; }

	IEnumerable<IEntry> Invitations { get; }

	IEnumerable<ILabeled> Revisions { get; }

	IEnumerable<IMeasurement> Workspaces { get; }

	IEnumerable<IBitmapHolder> TagSets { get; }

	IEnumerable<Guid> KnownIds { get; }

	Boolean HasPendingChanges { get; }

	Task<IDocument> CreateAttachmentAsync
		( String name
		, IFolder folder
		, CancellationToken cancellationToken = default(CancellationToken));

	/// <summary>
	/// Differs from CreateAttachmentAsync only by a UInt16 size, so sizes range from 0 to 65535.
	/// </summary>
	Task<IDocument> CreateSizedAttachmentAsync
		( String name
		, IFolder folder
		, UInt16 size
		, CancellationToken cancellationToken = default(CancellationToken));

	/// <summary>
	/// Header and content are passed as separate byte arrays, and the result is an IDataBlock
	/// rather than the IDocument the attachment calls return.
	/// </summary>
	Task<IDataBlock> UploadFileAsync
		( String name
		, IFolder folder
		, Byte[] header
		, Byte[] content
		, CancellationToken cancellationToken = default(CancellationToken));

	Task DeleteAttachmentAsync
		( IDocument attachment
		, CancellationToken cancellationToken = default(CancellationToken));

	Task<INamedItem> SaveDocumentAsync
		( String name
		, INamedItem document
		, CancellationToken cancellationToken = default(CancellationToken));

	Task DeleteDocumentAsync
		( INamedItem document
		, CancellationToken cancellationToken = default(CancellationToken));

	Task<IFolder> CreateFolderAsync
		( String name
		, IFolder parent
		, CancellationToken cancellationToken = default(CancellationToken));

	/// <summary>
	/// Shares CreateFolderAsync's name and parent arguments and adds an Int32 position.
	/// </summary>
	Task<IFolder> MoveFolderAsync
		( String name
		, Int32 position
		, IFolder parent
		, CancellationToken cancellationToken = default(CancellationToken));

	Task DeleteFolderAsync
		( IFolder folder
		, CancellationToken cancellationToken = default(CancellationToken));

	Task<ISchedule> FetchSearchResultAsync
		( String query
		, CancellationToken cancellationToken = default(CancellationToken));

	Task<IBoundedRange> LookupUserAsync
		( String userName
		, CancellationToken cancellationToken = default(CancellationToken));

	Task DeleteBookmarkAsync
		( IRange bookmark
		, CancellationToken cancellationToken = default(CancellationToken));

	Task<IRecord> FindProjectAsync
		( String name
		, CancellationToken cancellationToken = default(CancellationToken));

	Task CancelInvitationAsync
		( IEntry invitation
		, CancellationToken cancellationToken = default(CancellationToken));

	Task SetNotificationsAsync
		( Boolean enabled
		, CancellationToken cancellationToken = default(CancellationToken));

	/// <summary>
	/// includeHidden has no default, so every caller must state it.
	/// </summary>
	Task<IEnumerable<ISection>> ListActiveItemsAsync
		( Boolean includeHidden
		, CancellationToken cancellationToken = default(CancellationToken));

	Task ArchiveItemsAsync
		( IEnumerable<ISection> items
		, CancellationToken cancellationToken = default(CancellationToken));

	Task RestoreItemsAsync
		( IEnumerable<ISection> items
		, CancellationToken cancellationToken = default(CancellationToken));

	Task<IChatRoom> OpenRoomAsync
		( String name
		, CancellationToken cancellationToken = default(CancellationToken));

	/// <summary>
	/// Adds a password and a slot to what OpenRoomAsync takes; both return an IChatRoom, whose
	/// Conversation leads to the IConversation calls.
	/// </summary>
	Task<IChatRoom> JoinRoomAsync
		( String name
		, String password
		, Int32 slot
		, CancellationToken cancellationToken = default(CancellationToken));

	Task LeaveRoomAsync
		( IChatRoom room
		, CancellationToken cancellationToken = default(CancellationToken));

	Task<ISlotSet> SubscribeAsync
		( String topic
		, String filter
		, Int32 first
		, Int32 count
		, Int32 interval
		, CancellationToken cancellationToken = default(CancellationToken));

	Task DeleteCommentAsync
		( IHasRoot comment
		, CancellationToken cancellationToken = default(CancellationToken));

	Task ClearCacheAsync
		( CancellationToken cancellationToken = default(CancellationToken));

	Task ImportEntitiesAsync
		( IEnumerable<ISynchronizable> entities
		, CancellationToken cancellationToken = default(CancellationToken));

	/// <summary>
	/// fromScratch defaults to false, like the flag of the same name on IDeviceClient's record
	/// refresh calls.
	/// </summary>
	Task SyncAsync
		( Boolean fromScratch = false
		, CancellationToken cancellationToken = default(CancellationToken));

	Task RefreshAsync
		( CancellationToken cancellationToken = default(CancellationToken));

	Task<IFlagSet> GetQuotaAsync
		( CancellationToken cancellationToken = default(CancellationToken));

	/// <summary>
	/// Tuple keys compare by their three items, so two keys with the same String, Guid and Int32
	/// reach one entry; a HashSet of Dictionary compares dictionaries by reference, so two with
	/// equal contents are still separate members.
	/// </summary>
	Task ImportSettingsAsync
		( Dictionary<String, String> settings
		, IEnumerable<Dictionary<String, String>> entries
		, Dictionary<Tuple<String, Guid, Int32>, HashSet<Guid>> idMap
		, Dictionary<Tuple<String, Guid, Int32>, HashSet<Dictionary<String, String>>> entryMap
		, IEnumerable<Tuple<Tuple<String, Int32>, IEnumerable<String>>> groupedNames
		, CancellationToken cancellationToken = default(CancellationToken));

	Task ResetAsync
		( CancellationToken cancellationToken = default(CancellationToken));

	Task<List<INamedItem>> ListDocumentsAsync
		( String filter
		, CancellationToken cancellationToken = default(CancellationToken));

	Task DisconnectAsync
		( CancellationToken cancellationToken = default(CancellationToken));

	Task FlushAsync
		( CancellationToken cancellationToken = default(CancellationToken));

	Task PurgeAsync
		( CancellationToken cancellationToken = default(CancellationToken));

	/// <summary>
	/// The new modifier makes this ReloadAsync hide any member of that name inherited from the base
	/// interfaces; a caller holding a base-interface reference reaches the inherited member, not
	/// this one.
	/// </summary>
	new Task ReloadAsync
		( CancellationToken cancellationToken = default(CancellationToken));

	void RegisterRecorder
		( IActivityRecorder recorder
		);

	void UnregisterRecorder
		( IActivityRecorder recorder
		);

	/// <summary>
	/// Takes no log callback, unlike IDeviceClient.RegisterBatchRecorder.
	/// </summary>
	void RegisterBatchRecorder
		( IBatchActivityRecorder recorder
		);

	void UnregisterBatchRecorder
		( IBatchActivityRecorder recorder
		);

	Task<ILabeled> CreateRevisionAsync
		( String name
		, Int32 number
		, String author
		, String comment
		, Int32 flags
		, CancellationToken cancellationToken = default(CancellationToken));

	Task DeleteRevisionAsync
		( ILabeled revision
		, CancellationToken cancellationToken = default(CancellationToken));

	/// <summary>
	/// T appears in no parameter or return type, so it can't be inferred and every call must name
	/// it, as in CreateWorkspaceAsync&lt;SomeType&gt;(ownerId, kind); capacity, shared and flags
	/// default to 0, false and 0.
	/// </summary>
	Task<IMeasurement> CreateWorkspaceAsync<T>
		( Guid ownerId
		, Int32 kind
		, Int32 capacity = 0
		, Boolean shared = false
		, Int32 flags = 0
		, CancellationToken cancellationToken = default(CancellationToken));

	Task DeleteWorkspaceAsync
		( IMeasurement workspace
		, CancellationToken cancellationToken = default(CancellationToken));

	/// <summary>
	/// tags defaults to null, so a caller can request a tag set without a tags argument; each tag
	/// is a UInt16.
	/// </summary>
	Task<IBitmapHolder> CreateTagSetAsync
		( IEnumerable<UInt16> tags = null
		, CancellationToken cancellationToken = default(CancellationToken));

	Task DeleteTagSetAsync
		( IBitmapHolder tagSet
		, CancellationToken cancellationToken = default(CancellationToken));

	Task SendNotificationAsync
		( Int32 kind
		, String title
		, String message
		, CancellationToken cancellationToken = default(CancellationToken));

	Task ClearNotificationsAsync
		( CancellationToken cancellationToken = default(CancellationToken));

	/// <summary>
	/// verbose defaults to false, while code and detail must always be given.
	/// </summary>
	Task<String> GetStatusTextAsync
		( Int32 code
		, Int32 detail
		, Boolean verbose = false
		, CancellationToken cancellationToken = default(CancellationToken));

	Task<String> GetLabelAsync
		( Int32 id
		, CancellationToken cancellationToken = default(CancellationToken));

	/// <summary>
	/// shortForm, start and length default to false, 0 and 0, so GetDisplayNameAsync(id) passes
	/// only the id.
	/// </summary>
	Task<String> GetDisplayNameAsync
		( Int32 id
		, Boolean shortForm = false
		, Int32 start = 0
		, Int32 length = 0
		, CancellationToken cancellationToken = default(CancellationToken));

	Task<String> GetDescriptionAsync
		( Int32 id
		, CancellationToken cancellationToken = default(CancellationToken));
}

/// <summary>Opens, creates and closes remote sessions</summary>
public interface ISessionFactory
{
	/// <summary>
	/// timeout has no default, so each caller must supply one.
	/// </summary>
	Task<IRemoteSession> OpenSessionAsync
		( String endpoint
		, Int32 port
		, Int32 timeout
		, CancellationToken cancellationToken = default(CancellationToken));

	/// <summary>
	/// address is a UInt16 and key a byte array; preferredGuid is optional and can be left out.
	/// </summary>
	Task<IRemoteSession> CreateSessionAsync
		( String endpoint
		, Int32 port
		, UInt16 address
		, Byte[] key
		, Guid preferredGuid = default(Guid)
		, CancellationToken cancellationToken = default(CancellationToken));

	Task<IRemoteSession> CloneSessionAsync
		( IRemoteSession session
		, CancellationToken cancellationToken = default(CancellationToken));

	/// <summary>
	/// force defaults to false, and ShutdownAsync returns no value, unlike the three
	/// session-returning calls.
	/// </summary>
	Task ShutdownAsync
		( Boolean force = false
		, CancellationToken cancellationToken = default(CancellationToken));

	IEnumerable<IRemoteSession> Sessions { get; }
}
