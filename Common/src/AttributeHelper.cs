using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Common
{
    public static class AttributeHelper
    {
        /// <summary>
        /// Visits every type of the loaded assemblies that carries TAttr itself; the visitor stops
        /// the walk by returning false.
        /// </summary>
        public static void Foreach<TAttr>(Func<TAttr, Type, bool> visitor) where TAttr : Attribute
        {
            Foreach(AppDomain.CurrentDomain.GetAssemblies(), visitor);
        }

        public static void Foreach<TAttr>(string[] assemblyNames, Func<TAttr, Type, bool> visitor) where TAttr : Attribute
        {
            // A name that does not load (the assembly is not shipped) finds nothing.
            Foreach(assemblyNames.Select(n => { try { return Assembly.Load(n); } catch (System.IO.FileNotFoundException) { return null; } }).Where(a => a != null), visitor);
        }

        private static void Foreach<TAttr>(IEnumerable<Assembly> assemblies, Func<TAttr, Type, bool> visitor) where TAttr : Attribute
        {
            foreach (var assembly in assemblies)
            {
                Type[] types;

                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types.Where(t => t != null).ToArray();
                }

                foreach (var type in types)
                {
                    foreach (var attribute in type.GetCustomAttributes<TAttr>(false))
                    {
                        if (!visitor(attribute, type))
                        {
                            return;
                        }
                    }
                }
            }
        }
    }
}
