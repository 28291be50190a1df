using System;
using NHibernate;

/// <summary>
///     This class implements the IDisposable interface which means it can be used with a using statement block. Using
///     statement blocks always call the <see cref="Dispose" /> method regardless of results.
///     This in turn closes the <see cref="NHibernate.ISession" />.
/// </summary>
public class SessionUnitOfWork : IUnitOfWork, IDisposable {
	#region NHibernate accessors

	public ISession Session {
		get { return _session; }
		private set { _session = value; }
	}

	private readonly ISessionFactory _sessionFactory;
	private ITransaction _transaction;
	private ISession _session;

	#endregion

	#region Constructors.

	///<summary>
	///     Assigns the NHibernate <see cref="ISessionFactory" /> supplied to the local property, opens a session
	///     for this instance, and assigns the NHibernate session to the local object. This is
	///     convenient as the Repository needs a <see cref="ISession" /> passed to it in order to know the session with which to work.
	///     <para> </para>
	///     The first transaction is also assigned.
	///     <para> </para>
	///     This constructor should be the default when creating an instance of  <see cref="SessionUnitOfWork" />.
	/// </summary>
	/// <param name="factory">The NHibernate <see cref="ISessionFactory" />.</param>
	public SessionUnitOfWork(ISessionFactory factory) {
		_sessionFactory = factory;
		Session = _sessionFactory.OpenSession();
		// Auto flush writes pending changes before queries, so queries in this unit see unsaved
		// edits.
		Session.FlushMode = FlushMode.Auto;
		EnsureTransaction();
	}

	public void EnsureTransaction() {
		// A transaction that is still active is reused; after commit or rollback a new one is
		// started.
		if (_transaction != null && _transaction.IsActive) return;
		//dont start another if there is already a transaction for this class instance

		for (var ix = 0; ix <= 3; ++ix) {
			try {
				_transaction = Session.BeginTransaction();
				break;
			} catch (Exception) {
				if(ix == 3) throw;
			}
		}
	}

	#endregion

	#region Methods

	/// <summary>
	///     Called to commit the instance's transaction.
	/// </summary>
	public void Commit() {
		// Committing twice, or after a rollback, throws here instead of reaching NHibernate.
		if (!_transaction.IsActive) {
			throw new InvalidOperationException(StringTable.gifyteowuf(267));
		}
		_transaction.Commit();
	}

	/// <summary>
	///     Called to roll back the instance's transaction.
	/// </summary>
	public void Rollback() {
		if (_transaction.IsActive) {
			_transaction.Rollback();
		}
	}

	public void Dispose() {
		// Closing the session without commit leaves an open transaction uncommitted.
		if (Session.IsOpen) Session.Close();
	}

	/// <summary>
	///     Creates a <see cref="SessionUnitOfWork" /> using the default options (can be expanded)
	/// </summary>
	/// <returns><see cref="SessionUnitOfWork" /></returns>
	public static SessionUnitOfWork Create() {
		// Uses the singleton's factory, so DatabaseConfig must already be initialised.
		return new SessionUnitOfWork(DatabaseConfig.Instance.SessionSource.SessionFactory);
	}

	/// <summary>
	///     Allows one to set the batch size (and / or reset the batch size) of the ISession used in NHibernate framework. Can
	///     be used to override the default.
	/// </summary>
	/// <param name="batchSize">
	///     The batch size to use for the session
	/// </param>
	public void SetBatchSize(int batchSize) {
		Session.SetBatchSize(batchSize);
	}

	#endregion
}
