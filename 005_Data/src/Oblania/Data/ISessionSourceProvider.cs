/*
 * Supplies a FluentNHibernate ISessionSource; the unit-of-work classes take its SessionFactory.
 */
using FluentNHibernate;

namespace Oblania.Data
{
    public interface ISessionSourceProvider
    {
        ISessionSource SessionSource { get; }
    }
}
