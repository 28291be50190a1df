/*
 * A unit of work that can be committed or rolled back; disposing it ends the unit.
 */
using System;

namespace Oblania.Data
{
    public interface IUnitOfWork : IDisposable
    {
        
        void Commit();
        void Rollback();
        
    }
}
