/*
 * Declares the chat contracts: an IChatRoom exposes an IConversation, which sends, replies to,
 * forwards, edits and deletes messages. Messages travel as IAccountInfo: the send, reply, forward,
 * edit and latest-account calls return one, and DeleteMessageAsync takes one. Several calls
 * address messages by Int32 index rather than by object. Every async call takes an optional
 * CancellationToken that defaults to one that never cancels. All these types implement
 * INotifyPropertyChanged, so bindings can subscribe to their PropertyChanged event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using com.oblania.IoC;

public interface IAccountInfo : IExtendedTree, ITree, IOperation, ISynchronizable, IIdentified, INotifyPropertyChanged
{
	String Username { get; set; }

	/// <summary>
	/// The new modifier makes this Depth, with get and set, hide any member named Depth inherited
	/// from the base interfaces.
	/// </summary>
	new Int32 Depth { get; set; }

	Int32 LoginCount { get; set; }

	Guid AccountId { get; set; }
}

public interface IConversation : IContainerNode, ISynchronizable, IIdentified, INotifyPropertyChanged
{
	Task<IAccountInfo> SendMessageAsync
		( String text
		, IDocument attachment = null
		, CancellationToken cancellationToken = default(CancellationToken));

	Task<IAccountInfo> GetLatestAccountAsync
		( CancellationToken cancellationToken = default(CancellationToken));

	Task DeleteMessageAsync
		( IAccountInfo message
		, CancellationToken cancellationToken = default(CancellationToken));

	Task ClearMessagesAsync
		( CancellationToken cancellationToken = default(CancellationToken));

	ITreeNode GetNode(Int32 index);

	IChannelSettings Settings { get; }

	IEnumerable<IPresence> Presences { get; }

	Task MarkReadAsync
		( Int32 index
		, CancellationToken cancellationToken = default(CancellationToken));

	Int32 UnreadCount { get; }

	Boolean IsArchived { get; set; }

	Task<IAccountInfo> ReplyAsync
		( Int32 messageIndex
		, Int32 replyIndex
		, CancellationToken cancellationToken = default(CancellationToken));

	Task<IAccountInfo> ForwardMessageAsync
		( Int32 messageIndex
		, Int32 targetIndex
		, Int32 position
		, CancellationToken cancellationToken = default(CancellationToken));

	Task<IAccountInfo> EditMessageAsync
		( Int32 messageIndex
		, Int32 start
		, Int32 length
		, CancellationToken cancellationToken = default(CancellationToken));

	/// <summary>
	/// sender and recipient are UInt16, so each ranges from 0 to 65535, the same type as the
	/// address passed to IActivityRecorder.RecordActivity.
	/// </summary>
	Task<IAccountInfo> SendDirectMessageAsync
		( String text
		, UInt16 sender
		, UInt16 recipient
		, IDocument attachment = null
		, CancellationToken cancellationToken = default(CancellationToken));
}

public interface IFlaggedEntity : ISection, IOperation, ISynchronizable, IIdentified, INotifyPropertyChanged
{
	Boolean IsFlagged { get; }
}

/// <summary>
/// Everything else it lists already comes through IFlaggedEntity, so an IChatRoom can be used
/// wherever an IFlaggedEntity is expected.
/// </summary>
public interface IChatRoom : IFlaggedEntity, ISection, IOperation, ISynchronizable, IIdentified, INotifyPropertyChanged
{
	IConversation Conversation { get; }

	Boolean IsOpen { get; }
}
