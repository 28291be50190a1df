/*
 * Declares contracts only, with no implementation. ISessionProvider.StartSessionAsync returns an
 * IGroupDirectory. The directory hands out IGroup2 instances through RootGroup, Groups and
 * FindGroupAsync, and each group carries an IContactInfo and its members. Every async member takes
 * a cancellation token, and HasGroupsAsync is the only one where the caller must pass it.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace com.oblania.IoC;

public interface IGroup2
{
	Int32 GroupId { get; }

	String Code { get; }

	/// <summary>
	/// Title has a setter and can also be changed through RenameGroupAsync, while GroupId, Code and
	/// Slug can only be read.
	/// </summary>
	String Title { get; set; }

	String Slug { get; }

	Boolean IsPublic { get; set; }

	String Description { get; set; }

	IContactInfo Contact { get; }

	IEnumerable<ISession> Members { get; }

	Task InviteMemberAsync
		( String userName
		, CancellationToken cancellationToken = default(CancellationToken));

	Task RemoveMemberAsync
		( String userName
		, CancellationToken cancellationToken = default(CancellationToken));

	Task RenameGroupAsync
		( String title
		, CancellationToken cancellationToken = default(CancellationToken));

	Task<Boolean> ValidateGroupAsync
		( CancellationToken cancellationToken = default(CancellationToken));
}

public interface IContactInfo
{
	String Email { get; set; }

	String Phone { get; set; }
}

/// <summary>Directory of the groups available to the signed-in user</summary>
public interface IGroupDirectory
{
	/// <summary>
	/// No method takes the filter as an argument, so any effect it has on Groups comes from the
	/// implementation reading this property.
	/// </summary>
	String Filter { get; set; }

	IGroup2 RootGroup { get; }

	Task CreateGroupAsync
		( String title
		, String code
		, String description
		, String email
		, CancellationToken cancellationToken = default(CancellationToken));

	/// <summary>
	/// Title, code and slug are three separate search keys given together.
	/// </summary>
	Task<IGroup2> FindGroupAsync
		( String title
		, String code
		, String slug
		, CancellationToken cancellationToken = default(CancellationToken));

	Task LoadGroupsAsync
		( CancellationToken cancellationToken = default(CancellationToken));

	Task DeleteGroupAsync
		( IGroup2 group
		, CancellationToken cancellationToken = default(CancellationToken));

	/// <summary>
	/// Takes only the group and no target, unlike RenameGroupPathAsync, which names both the old
	/// and the new path.
	/// </summary>
	Task MoveGroupAsync
		( IGroup2 group
		, CancellationToken cancellationToken = default(CancellationToken));

	Task ArchiveGroupAsync
		( IGroup2 group
		, CancellationToken cancellationToken = default(CancellationToken));

	Task RenameGroupPathAsync
		( String oldPath
		, String newPath
		, CancellationToken cancellationToken = default(CancellationToken));

	IEnumerable<IGroup2> Groups { get; }

	/// <summary>
	/// Unlike the other methods, the token is required here.
	/// </summary>
	Task<Boolean> HasGroupsAsync
		( CancellationToken cancellationToken);

	IEnumerable<IGroup2> ArchivedGroups { get; }
}

public interface ISessionProvider
{
	Task<IGroupDirectory> StartSessionAsync
		( CancellationToken cancellationToken = default(CancellationToken));

	/// <summary>
	/// The parameterless overload starts a session without explicit credentials.
	/// </summary>
	Task<IGroupDirectory> StartSessionAsync
		( Int32 siteId
		, String userName
		, String password
		, String token
		, CancellationToken cancellationToken = default(CancellationToken));
}
