// Stand-in for XLabs.Ioc (not served by any registry). What the project's callers use: 014's AppBootstrap
// registers factories with SimpleContainer.Register<T>(Func<IResolver, T>) (chained) and hands GetResolver() to
// 001's DependencyFactory, which calls IResolver.Resolve<T>() and takes null as "not registered".
using System;
using System.Collections.Generic;

namespace XLabs.Ioc
{
    public interface IResolver
    {
        /// <summary>Creates the registered T, or returns default(T) (null) when none is registered.</summary>
        T Resolve<T>();
    }

    public class SimpleContainer : IResolver
    {
        private readonly Dictionary<Type, Func<IResolver, object>> _factories = new Dictionary<Type, Func<IResolver, object>>();

        /// <summary>Registers (or replaces) the factory for T; each Resolve calls it anew.</summary>
        public SimpleContainer Register<T>(Func<IResolver, T> factory)
        {
            if (factory == null) throw new ArgumentNullException(nameof(factory));
            lock (_factories)
            {
                _factories[typeof(T)] = r => factory(r);
            }
            return this;
        }

        public IResolver GetResolver()
        {
            return this;
        }

        public T Resolve<T>()
        {
            Func<IResolver, object> factory;
            lock (_factories)
            {
                if (!_factories.TryGetValue(typeof(T), out factory)) return default(T);
            }
            return (T)factory(this);
        }
    }
}
