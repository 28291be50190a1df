/*
 * Wraps one NHibernate stateless session and its transaction. The constructor opens the session
 * and begins a transaction straight away, so a new instance is ready for work and Commit. Commit
 * throws when no transaction is active, while Rollback quietly does nothing in that case. Dispose
 * only closes the session if it is still open. CreateDefault takes its factory from
 * SessionSourceProvider, whose session source stays null until a database name is set.
 */
using System;
using NHibernate;

namespace Oblania.Data
{
    public class StatelessUnitOfWork : IUnitOfWork
    {
        private readonly ISessionFactory _sessionFactory;
        private ITransaction _transaction;
        public IStatelessSession Session { get; private set; } 

        public StatelessUnitOfWork(ISessionFactory sessionFactory)
        {
            _sessionFactory = sessionFactory;
            this.Session = _sessionFactory.OpenStatelessSession();
            this.StartTransaction();
        }

        public static StatelessUnitOfWork CreateDefault()
        {
            return new StatelessUnitOfWork(SessionSourceProvider.Instance.SessionSource.SessionFactory);
        }

        public void StartTransaction()
        {
            // Does nothing while a transaction is still active, so repeated calls keep the current
            // one.
            if (_transaction == null || !_transaction.IsActive)
            {
                int retryCount = 0;
                while (true)
                {
                    try
                    {
                        _transaction = Session.BeginTransaction();
                        break;
                    }
                    catch (Exception)
                    {
                        // The check happens before the increment, so the first three failures are
                        // swallowed and the fourth, with the count at 3, is rethrown; that allows
                        // at most four BeginTransaction attempts, with no delay between them.
                        if (retryCount++ == 3)
                        {
                            throw;
                        }
                    }
                }
            }
        }

        public void Commit()
        {
            // After a commit the transaction is no longer active, so further work needs another
            // StartTransaction first.
            if (!_transaction.IsActive)
                throw new InvalidOperationException("Oops! We don't have an active transaction");

            _transaction.Commit();

        }

        public void Rollback()
        {
            if (_transaction.IsActive)
            {
                _transaction.Rollback();
            }
        }

        public void Dispose()
        {
            if (Session.IsOpen)
                Session.Close();
        }
    }
}
