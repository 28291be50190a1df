using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Linq;

using NHibernate;
using NHibernate.Linq;

/// <summary>
///     This class functions as an interface to the NHibernate session bound to the DAL. It exposes a few of the NHibernate's more
///     useful functions for convenience in the UI (and elsewhere).
/// </summary>
/// <typeparam name="T">
///     The model type for which this interface with function (can be any type that has an NHibernate mapping defined in the Data project)
/// </typeparam>
public class Repository<T> : IRepository<T> where T : class {
	private readonly ISession _session;

	public Repository(ISession session) {
		_session = session;
	}

	public void Refresh(object entity) {
		_session.Refresh(entity);
	}

	public T Get(int id) {
		return _session.Get<T>(id);
	}

	public T Get(Guid id) {
		return _session.Get<T>(id);
	}

	public T LoadById(Guid id) {
		// Load may return an uninitialised proxy without querying, so a missing row surfaces only
		// when the proxy is first used.
		return _session.Load<T>(id);
	}

	public IQueryable<T> All() {
		return _session.Query<T>();
	}

	public T FindFirst(Expression<Func<T, bool>> predicate) {
		// The first matching row, or null when none matches.
		return FilterBy(predicate).FirstOrDefault();
	}

	public IQueryable<T> FilterBy(Expression<Func<T, bool>> predicate) {
		return _session.Query<T>().Where(predicate).AsQueryable<T>();
	}

	public bool Add(T entity) {
		// Save returns the generated identifier; a null result is reported as failure rather than
		// thrown.
		object result = _session.Save(entity);
		return result != null;
	}

	public bool SaveAll(IEnumerable<T> entities) {
		object result;
		var success = true;
		// Every entity is saved even after one fails; the result is true only if all saves
		// returned an identifier, and true for an empty sequence.
		foreach (T type in entities) {
			result = _session.Save(type);
			success &= (result != null);
		}
		return success;
	}

	public void Update(T entity) {
		_session.Update(entity);
	}

	public void SaveOrUpdate(T entity) {
		_session.SaveOrUpdate(entity);
	}

	public void Delete(T entity) {
		_session.Delete(entity);
	}

	public void Delete(Guid id) {
		// Get returns null when no row has this id, and that null is passed straight to the
		// session's Delete.
		_session.Delete(Get(id));
	}

	public IQueryable<T> Query() {
		return All();
	}

	public IQueryable<T> FindAll(Expression<Func<T, bool>> predicate) {
		return FilterBy(predicate);
	}

	/// <summary>
	/// Whether the entity is stored: held by this session, or found in the database by its identifier.
	/// </summary>
	public bool Exists(T entity) {
		if (entity == null) {
			return false;
		}
		if (_session.Contains(entity)) {
			return true;
		}
		object id = _session.SessionFactory.GetClassMetadata(typeof(T)).GetIdentifier(entity);
		return id != null && _session.Get<T>(id) != null;
	}

	void IRepository<T>.Add(T entity) {
		Add(entity);
	}

	public T Merge(T entity) {
		T merged = _session.Merge(entity);
		return merged;
	}

}
