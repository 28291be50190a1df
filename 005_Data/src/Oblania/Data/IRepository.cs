/*
 * Generic persistence contract for T: lookup by int or Guid id, save (reporting success as a
 * bool), update, save-or-update, delete by entity or Guid, and LINQ queries built from
 * expressions.
 */
using System;
using System.Linq;
using System.Linq.Expressions;

namespace Oblania.Data
{
    public interface IRepository<T>
    {
        T GetById(int id);
        T GetById(Guid id);
        bool Save(T item);
        void Update(T item);
        void SaveOrUpdate(T item);
        void Delete(T item);
        void Delete(Guid item);
        IQueryable<T> GetAll();
        T FindBy(Expression<Func<T, bool>> expression);
        IQueryable<T> FilterBy(Expression<Func<T, bool>> expression);
    }
}
