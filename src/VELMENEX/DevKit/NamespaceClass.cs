/*
 * Caches the executing assembly's types grouped by namespace. Get builds the cache on first use
 * and returns a new copy of the matching list. Refresh rebuilds the cache from scratch.
 */
using System;
using System.Collections.Generic;

namespace VELMENEX.DevKit
{
    public class NamespaceClass
    {
        static Dictionary<string, List<Type>> Dic;
        public static void Refresh()
        {
            Dic = new Dictionary<string, List<Type>>();
            // Only the assembly containing this class is scanned; types in other assemblies never
            // appear.
            Type[] types = System.Reflection.Assembly.GetExecutingAssembly().GetTypes();
            foreach (var type in types)
            {
                string ns = type.Namespace;
                if (string.IsNullOrEmpty(ns))
                {
                    // Types declared outside any namespace are filed under "global".
                    ns = "global";
                }
                if (!Dic.ContainsKey(ns))
                {
                    Dic[ns] = new List<Type>();
                }
                Dic[ns].Add(type);
            }
        }
        public static List<Type> Get(string ns)
        {
            if (Dic == null) Refresh();
            // A new list is returned so callers can modify it without touching the cache, and an
            // unknown namespace gives an empty list, not null.
            List<Type> reList = new List<Type>();
            // Matching is exact, so "VELMENEX.DevKit" does not include the types of
            // "VELMENEX.DevKit.APP".
            if (Dic.ContainsKey(ns))
            {
                foreach (var type in Dic[ns])
                {
                    reList.Add(type);
                }
            }
            return reList;
        }
    }
}
