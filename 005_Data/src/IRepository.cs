/*
 * Declares a generic data-access contract for T, with lookups by int or Guid key, add, update,
 * delete, and LINQ queries whose predicates arrive as expression trees.
 */
#region using

using System;
using System.Linq;
using System.Linq.Expressions;
using Oblania.Data;

#endregion

public interface IRepository<T>
{
    T Get(int id);
    T Get(Guid id);
    bool Exists(T entity);
    void Add(T entity);
    void Update(T entity);
    void Delete(T entity);
    void Delete(Guid id);
    IQueryable<T> Query();
    T FindFirst(Expression<Func<T, bool>> predicate);
    IQueryable<T> FindAll(Expression<Func<T, bool>> predicate);
}
