/*
 * Finds concrete classes in an assembly by reflection. It can return every class implementing a
 * given interface, or instantiate one class that derives from a given base class and matches a
 * name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

public static class ReflectionHelper
{
    public static Type[] FindImplementingTypes(Assembly assembly, Type interfaceType)
    {
        var result = new List<Type>();

        var types = assembly.GetTypes();

        foreach (var type in types)
        {
            if (!type.IsAbstract && type.IsClass)
            {
                foreach (var implemented in type.GetInterfaces())
                {
                    if (interfaceType.Equals(implemented))
                    {
                        result.Add(type);
                    }
                }
            }
        }

        return result.ToArray();
    }

    public static T CreateByName<T>(Assembly assembly, string name) where T : class
    {
        var types = assembly.GetTypes();

        foreach (Type type in types)
        {
            // The name match ignores case, and the first matching type in GetTypes order wins.
            // Activator.CreateInstance needs a public parameterless constructor.
            if (!type.IsAbstract && type.IsClass && InheritsFrom(type, typeof(T)) && type.Name.ToLower() == name.ToLower())
            {
                var instance = Activator.CreateInstance(type);

                return instance as T;
            }
        }

        return null;
    }

    private static bool InheritsFrom(Type type, Type baseType)
    {
        var current = type;

        // Only base classes are checked, starting from the type's parent, so a type never counts
        // as inheriting from itself, and an interface passed as T never matches.
        while (current.BaseType != null)
        {
            if (current.BaseType.Equals(baseType))
            {
                return true;
            }

            current = current.BaseType;
        }

        return false;
    }
}
