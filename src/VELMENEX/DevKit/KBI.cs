/*
 * Generic lazy singleton base. Instance fetches or adds the T component on the shared TJDK object
 * and calls OnInit on first access, and subclasses override OnInit for their setup.
 */
using UnityEngine;

namespace VELMENEX.DevKit
{
    public class KBI<T> : MonoBehaviour where T : KBI<T>
    {
        static T _Instance;
        public static T Instance
        {
            get
            {
                // Unity's == treats a destroyed component as null, so a destroyed instance is
                // fetched again and OnInit runs again.
                if (_Instance == null)
                {
                    _Instance = TJDK.GetComponent<T>();
                    _Instance.OnInit();
                }
                return _Instance;
            }
        }
        public virtual void OnInit()
        {

        }
    }
}
