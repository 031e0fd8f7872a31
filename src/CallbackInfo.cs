/*
 * Keeps named callbacks in five hashtables split by argument count (none to four), so one key can
 * hold a separate delegate for each arity. Add merges a handler into whatever the key already
 * holds, and Set replaces it. Get reads the entry back cast to the requested Action type. Run
 * fetches through Get and calls each handler of the multicast delegate in turn, logging and
 * swallowing any exception so later handlers still run.
 */
using UnityEngine;
using System;
using System.Collections;

public class CallbackInfo
{
    /// <summary>
    /// This table holds parameterless Actions; callbacks1 to callbacks4 below hold Actions taking
    /// one to four arguments.
    /// </summary>
    System.Collections.Hashtable callbacks = new Hashtable();
    System.Collections.Hashtable callbacks1 = new Hashtable();
    System.Collections.Hashtable callbacks2 = new Hashtable();
    System.Collections.Hashtable callbacks3 = new Hashtable();
    System.Collections.Hashtable callbacks4 = new Hashtable();
    #region 无参数回调
    public System.Action Get(object key)
    {
        // A null key is looked up as the empty string. A missing entry, or one stored as another
        // delegate type, yields null.
        if (key == null) key = string.Empty;
        return callbacks[key] as System.Action;
    }

    public void Set(object key, System.Action value)
    {
        callbacks[key] = value;
    }

    public void Add(object key, System.Action value)
    {
        // Delegate addition treats a null left side as empty, so the first Add on a key stores
        // value alone. Adding the same handler twice makes it run twice.
        Set(key, Get(key) + value);
    }

    public void Run(object key)
    {
        System.Action ac = Get(key);
        if (ac != null)
        {
            // Each entry of the invocation list is called separately so one throwing handler
            // cannot skip the rest. With handlers A, B and C where B throws, A and C still run and
            // B's exception is logged.
            Delegate[] delegates = ac.GetInvocationList();
            foreach (System.Delegate item in delegates)
            {
                try
                {
                    (item as System.Action)();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }
    #endregion

    #region 参数回调
    /// <summary>
    /// Every T shares callbacks1, so a key that holds an Action&lt;int&gt; returns null here when
    /// asked for Action&lt;string&gt;.
    /// </summary>
    public Action<T> Get<T>(object key)
    {
        if (key == null) key = string.Empty;
        return callbacks1[key] as System.Action<T>;
    }

    public void Set<T>(object key, System.Action<T> value)
    {
        callbacks1[key] = value;
    }

    public void Add<T>(object key, System.Action<T> value)
    {
        // If the key holds a delegate of another argument type, Get<T> gives null and Set stores
        // value alone, replacing that delegate.
        Set<T>(key, Get<T>(key) + value);
    }

    public void Run<T>(object key, T t)
    {
        System.Action<T> ac = Get<T>(key);
        if (ac != null)
        {
            // Same per-handler invocation as the parameterless Run; t is passed unchanged to every
            // handler.
            Delegate[] delegates = ac.GetInvocationList();
            foreach (System.Delegate item in delegates)
            {
                try
                {
                    (item as System.Action<T>)(t);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }

    /// <summary>
    /// The two-argument variant is backed by callbacks2, keyed independently of the other arities.
    /// The type-match rule applies to T1 and T2 together.
    /// </summary>
    public Action<T1, T2> Get<T1, T2>(object key)
    {
        if (key == null) key = string.Empty;
        return callbacks2[key] as System.Action<T1, T2>;
    }

    public void Set<T1, T2>(object key, System.Action<T1, T2> value)
    {
        callbacks2[key] = value;
    }

    public void Add<T1, T2>(object key, System.Action<T1, T2> value)
    {
        Set<T1, T2>(key, Get<T1, T2>(key) + value);
    }

    public void Run<T1, T2>(object key, T1 t1, T2 t2)
    {
        System.Action<T1, T2> ac = Get<T1, T2>(key);
        if (ac != null)
        {
            Delegate[] delegates = ac.GetInvocationList();
            foreach (System.Delegate item in delegates)
            {
                try
                {
                    (item as System.Action<T1, T2>)(t1, t2);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }

    /// <summary>
    /// The three-argument variant is backed by callbacks3.
    /// </summary>
    public Action<T1, T2, T3> Get<T1, T2, T3>(object key)
    {
        if (key == null) key = string.Empty;
        return callbacks3[key] as System.Action<T1, T2, T3>;
    }

    public void Set<T1, T2, T3>(object key, System.Action<T1, T2, T3> value)
    {
        callbacks3[key] = value;
    }

    public void Add<T1, T2, T3>(object key, System.Action<T1, T2, T3> value)
    {
        Set<T1, T2, T3>(key, Get<T1, T2, T3>(key) + value);
    }

    public void Run<T1, T2, T3>(object key, T1 t1, T2 t2, T3 t3)
    {
        System.Action<T1, T2, T3> ac = Get<T1, T2, T3>(key);
        if (ac != null)
        {
            Delegate[] delegates = ac.GetInvocationList();
            foreach (System.Delegate item in delegates)
            {
                try
                {
                    (item as System.Action<T1, T2, T3>)(t1, t2, t3);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }

    /// <summary>
    /// The four-argument variant is backed by callbacks4.
    /// </summary>
    public Action<T1, T2, T3, T4> Get<T1, T2, T3, T4>(object key)
    {
        if (key == null) key = string.Empty;
        return callbacks4[key] as System.Action<T1, T2, T3, T4>;
    }

    public void Set<T1, T2, T3, T4>(object key, System.Action<T1, T2, T3, T4> value)
    {
        callbacks4[key] = value;
    }

    public void Add<T1, T2, T3, T4>(object key, System.Action<T1, T2, T3, T4> value)
    {
        Set<T1, T2, T3, T4>(key, Get<T1, T2, T3, T4>(key) + value);
    }

    public void Run<T1, T2, T3, T4>(object key, T1 t1, T2 t2, T3 t3, T4 t4)
    {
        System.Action<T1, T2, T3, T4> ac = Get<T1, T2, T3, T4>(key);
        if (ac != null)
        {
            Delegate[] delegates = ac.GetInvocationList();
            foreach (System.Delegate item in delegates)
            {
                try
                {
                    (item as System.Action<T1, T2, T3, T4>)(t1, t2, t3, t4);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }
    #endregion
}
