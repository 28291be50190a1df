using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using NHibernate;
using NHibernate.Linq;
using Oblania.Data.Entities.Interfaces;

namespace Oblania.Data
{
    /// <summary>
    /// Thin generic wrapper over one NHibernate session. It never opens, flushes or commits
    /// anything itself, so all of that belongs to the caller, usually through a unit of work.
    /// </summary>
    public class Repository<T> : IRepository<T> where T : class
    {
        private readonly ISession _session;

        public Repository(ISession session)
        {
            _session = session;
        }

        public void Refresh(object obj)
        {
            _session.Refresh(obj);
        }

        public T GetById(int id)
        {
            return _session.Get<T>(id);
        }

        public T GetById(Guid id)
        {
            return _session.Get<T>(id);
        }


        /// <summary>
        /// Load can return a proxy without touching the database. A missing row then fails only
        /// when the proxy is first used, not here.
        /// </summary>
        public T LoadById(Guid id)
        {
            return _session.Load<T>(id);
        }

        public IQueryable<T> GetAll()
        {
            return _session.Query<T>();
        }

        /// <summary>
        /// SingleOrDefault returns null when nothing matches and throws when more than one row
        /// matches.
        /// </summary>
        public T FindBy(Expression<Func<T, bool>> expression)
        {
            return FilterBy(expression).SingleOrDefault();
        }

        /// <summary>
        /// The query is deferred and runs only when it is enumerated, so the session must still be
        /// open then.
        /// </summary>
        public IQueryable<T> FilterBy(Expression<Func<T, bool>> expression)
        {
            return _session.Query<T>().Where(expression).AsQueryable();
        }

        public bool Save(T item)
        {
            object id = _session.Save(item);
            // Save returns the generated or assigned identifier. A null result is reported as
            // false.
            return (id == null) ? false : true;
        }

        /// <summary>
        /// Every item is saved even after one fails, and the result is true only if all of them
        /// returned an id. An empty sequence returns true.
        /// </summary>
        public bool Add(IEnumerable<T> items)
        {
            bool result = true;

            foreach (var item in items)
            {
                object id = _session.Save(item);
                result &= (id == null) ? false : true;
            }

            return result;
        }
        /// <summary>
        /// This will update the whole entity in the database even if it's not fully loaded on your end
        /// So beware: if you don't load an already loaded entity fully, you can do damage to the 
        /// properties not loaded.
        /// </summary>
        public void Update(T item)
        {
            _session.Update(item);
        }

        public void SaveOrUpdate(T item)
        {
            _session.SaveOrUpdate(item);
        }

        public void Delete(T item)
        {
            _session.Delete(item);
        }

        public void Delete(Guid item)
        {
            // If no row has this id, GetById returns null, and that null is passed straight to
            // Delete.
            var itemToDelete = GetById(item);
            _session.Delete(itemToDelete);
        }


        /// <summary>
        /// Does partial update, according to how you have the entity loaded. Since we use dynamic updates, only properties loaded by fluent 
        /// NHibernate is specified in the partial update. The only caveat is if there is lazy loading, the load is implicit and thereby 
        /// the item wil be fully update.
        /// </summary>
        public T Merge(T item)
        {
            T mergedItem = _session.Merge<T>(item);
            return mergedItem;
        }
    }
}
