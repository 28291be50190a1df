using System;
using NHibernate;
// ReSharper disable InconsistentNaming

public class StatelessUnitOfWork : IUnitOfWork, IDisposable {
	#region NHibernate accessors

	public IStatelessSession StatelessSession {
		get { return _statelessSession; }
		private set { _statelessSession = value; }
	}

	private readonly ISessionFactory _sessionFactory;
	private ITransaction _transaction;
	private IStatelessSession _statelessSession;

	#endregion

	#region Constructors.

	public StatelessUnitOfWork(ISessionFactory factory) {
		_sessionFactory = factory;
		StatelessSession = _sessionFactory.OpenStatelessSession();
		EnsureTransaction();
	}

	/// <summary>
	///     Creates a <see cref="StatelessUnitOfWork" /> using the default options (can be expanded)
	/// </summary>
	/// <returns><see cref="StatelessUnitOfWork" /></returns>
	public static StatelessUnitOfWork Create() {
		return new StatelessUnitOfWork(DatabaseConfig.Instance.SessionSource.SessionFactory);
	}

	#endregion

	public void EnsureTransaction() {
		// Same rule as the session unit: an active transaction is reused, otherwise a new one is
		// begun.
		if (_transaction != null && _transaction.IsActive) return;
		//dont start another if there is already a transaction for this class instance

		for (var ix = 0; ix <= 3; ++ix) {
			try {
				_transaction = StatelessSession.BeginTransaction();
				break;
			} catch (Exception) {
				if(ix == 3) throw;
			}
		}
	}

	public void Commit() {
		// Throws when the transaction has already finished, so commit cannot run twice.
		if (!_transaction.IsActive) {
			throw new InvalidOperationException(StringTable.gifyteowuf(267));
		}
		_transaction.Commit();
	}

	public void Rollback() {
		if (_transaction.IsActive) {
			_transaction.Rollback();
		}
	}

	public void Dispose() {
		// A stateless session has no cache or automatic flush, so only statements run inside the
		// committed transaction persist.
		if (StatelessSession.IsOpen) StatelessSession.Close();
	}
}
