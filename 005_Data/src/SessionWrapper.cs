/*
 * Declares a provider that exposes a FluentNHibernate ISessionSource and a unit of work with
 * Commit and Rollback. Because IUnitOfWork is IDisposable, a caller can scope it in a using block.
 */
#region using

using System;
using FluentNHibernate;
using FluentNHibernate.Cfg;
using FluentNHibernate.Cfg.Db;
using NHibernate;
using NHibernate.Tool.hbm2ddl;
using NHibernate.Cfg;
using Oblania.Data;
using Oblania.Types;
using Oblania.Utils.Settings;
using Configuration = NHibernate.Cfg.Configuration;


#endregion

public interface ISessionProvider
{
    ISessionSource SessionSource { get; }
}
public interface IUnitOfWork : IDisposable
{
    void Commit();
    void Rollback();
}
