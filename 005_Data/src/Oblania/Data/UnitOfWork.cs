/*
 * Wraps one full NHibernate ISession and its transaction. The constructor opens the session, sets
 * FlushMode.Auto so pending changes are flushed before queries that could see them, and begins a
 * transaction. Commit throws when no transaction is active; Rollback does nothing in that case.
 * Dispose closes the session if it is open. CreateDefault draws the factory from
 * SessionSourceProvider, whose session source is null until a database name is set.
 */
using System;
using NHibernate;

namespace Oblania.Data
{
    public class UnitOfWork : IUnitOfWork
    {
        private readonly ISessionFactory _sessionFactory;
        private ITransaction _transaction;
        public ISession Session { get; private set; }

        public UnitOfWork(ISessionFactory sessionFactory)
        {
            _sessionFactory = sessionFactory;
            Session = _sessionFactory.OpenSession();
            Session.FlushMode = FlushMode.Auto;
            StartTransaction();
        }

        public void StartTransaction()
        {
            // An active transaction is left as it is, so calling this again does not start a
            // second one.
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
                        // The first three failures are swallowed; the fourth, with the count
                        // reaching 3, is rethrown, so at most four attempts are made, back to
                        // back.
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
            // Once committed, the transaction is inactive, and a second Commit throws until
            // StartTransaction runs again.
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

        public static UnitOfWork CreateDefault()
        {
            return new UnitOfWork(SessionSourceProvider.Instance.SessionSource.SessionFactory);
        }

        /// <summary>
        /// Sets how many statements this session groups into one batch; for example, 50 sends up to
        /// 50 inserts or updates per round trip.
        /// </summary>
        public void SetBatchSize(int size)
        {
            Session.SetBatchSize(size);
        }
    }
}
