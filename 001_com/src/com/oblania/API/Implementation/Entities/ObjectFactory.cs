/*
 * Turns a stored entity into its live object by looking up the entity's Type string in its
 * TypeMap.
 */
namespace com.oblania.API.Implementation.Entities
{
    using System;
    using Interfaces;


    internal static class ObjectFactory
    {
        public static T CreateObject<T>(BaseEntity entity, ISyncService syncService) 
            where T : class, IIdentifiable
        {
            var dT = entity.TypeMap;
            if(dT.ContainsKey(entity.Type))
            {
                var newType = dT[entity.Type];
                // The looked-up class needs a public constructor that takes the entity and the
                // sync service. The as T cast gives null if the built object is not a T.
                return System.Activator.CreateInstance(newType, entity, syncService) as T;
            }
            throw new Exception("Unknown type");
        }
    }
}
