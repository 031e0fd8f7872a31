/*
 * Finds an already loaded assembly in the current AppDomain by simple name, returning the first
 * match or null. Nothing is loaded here.
 */
using System.Reflection;
using System;

namespace VELMENEX.DevKit
{
    public class Assemblies
    {
        public static Assembly Get(string name)
        {
            var assemblys = AppDomain.CurrentDomain.GetAssemblies();
            foreach (var item in assemblys)
            {
                AssemblyName an = item.GetName();
                // Name is the simple name without version, compared case-sensitively.
                if (an != null && an.Name == name)
                {
                    return item;
                }
            }
            return null;
        }
    }
}
