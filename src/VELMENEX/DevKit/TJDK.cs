/*
 * Owns the single GameObject that hosts the singleton components. GO finds a scene object whose
 * name contains "TJDK" or creates one, and then names it "TJDK". GetComponent returns the existing
 * component of a type or adds one, RemoveComponent destroys it at once, and GetComponents lists
 * every match. KBI.Instance resolves its singletons through this class.
 */
using System;
using UnityEngine;

namespace VELMENEX.DevKit
{
    public static class TJDK
    {
        static GameObject _GO = null;
        static GameObject GO
        {
            get
            {
                if (_GO == null)
                {
                    // FindObjectsOfTypeAll also sees inactive objects and assets; any scene object,
                    // active or not, whose name contains "TJDK" may be picked, never an asset.
                    foreach (var item in Resources.FindObjectsOfTypeAll<GameObject>())
                    {
                        if (item.name != null && item.name.Contains("TJDK") && item.scene.IsValid())
                        {
                            _GO = item;
                            break;
                        }
                    }
                }
                if (_GO == null)
                {
                    // The new object is not kept across scene loads here. If it is destroyed, _GO
                    // compares equal to null and the next access searches again.
                    _GO = new GameObject();
                }
                // The name is reset on every access, so a found object named "MyTJDKHost" is
                // renamed "TJDK".
                _GO.name = "TJDK";
                return _GO;
            }
        }
        public static T GetComponent<T>() where T : class
        {
            // The as cast gives null if the returned component is not a T.
            return GetComponent(typeof(T)) as T;
        }

        public static object GetComponent(Type type)
        {
            Component go = GO.GetComponent(type);
            if (go == null)
            {
                // The component is added only when missing, so repeated calls for one type return
                // the same component.
                go = GO.AddComponent(type);
            }
            return go;
        }


        public static void RemoveComponent<T>() where T : class
        {
            RemoveComponent(typeof(T));
        }

        public static void RemoveComponent(Type type)
        {
            Component go = GO.GetComponent(type);
            if (go != null)
            {
                // DestroyImmediate removes the component at once rather than at frame end, so a
                // GetComponent right after will not find it.
                GameObject.DestroyImmediate(go);
            }
        }

        public static T[] GetComponents<T>() where T : class
        {
            // Returns every component on the object that is a T, and can be used with interface
            // types.
            return GO.GetComponents<T>();
        }
    }
}
