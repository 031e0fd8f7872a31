/*
 * Parks CallbackInfo objects in a static table under generated string keys, each stamped with its
 * creation time. Set first purges entries older than LifeTime, then stores the new entry (an empty
 * CallbackInfo if null was passed) and returns its key. Get hands back the stored info, or a fresh
 * empty one when the key is unknown or expired, so callers never receive null.
 */
using UnityEngine;

public class CallbackManager : MonoBehaviour
{
    /// <summary>
    /// 5 * 60 = 300 seconds, measured on Time.unscaledTime so a changed timeScale does not stretch
    /// or shrink it.
    /// </summary>
    const float LifeTime = 5 * 60;
    private class CallbackData
    {
        public CallbackInfo callbackInfo;
        public float createTime;
        public CallbackData(CallbackInfo cbi)
        {
            createTime = Time.unscaledTime;
            callbackInfo = cbi;
            if (callbackInfo == null)
            {
                callbackInfo = new CallbackInfo();
            }
        }
    }

    static System.Collections.Hashtable Callbacks = new System.Collections.Hashtable();
    public static string Set(CallbackInfo cbi)
    {
        // Expired keys are gathered first and removed in a second loop because a Hashtable cannot
        // be changed while it is being enumerated.
        System.Collections.Generic.List<object> keys = new System.Collections.Generic.List<object>();
        foreach (System.Collections.DictionaryEntry item in Callbacks)
        {
            CallbackData data = item.Value as CallbackData;
            if (Time.unscaledTime - data.createTime > LifeTime)
            {
                keys.Add(item.Key);
            }
        }
        foreach (var key in keys)
        {
            Callbacks.Remove(key);
        }
        CallbackData newData = new CallbackData(cbi);
        // The key is "id" followed by the wrapper's hash code, for example "id12345".
        string newKey = "id" + newData.GetHashCode();
        Callbacks[newKey] = newData;
        return newKey;
    }

    public static CallbackInfo Get(string key)
    {
        CallbackData data = Callbacks[key] as CallbackData;
        // An expired entry is treated like a missing one even before the next Set purges it.
        if (data == null || Time.unscaledTime - data.createTime > LifeTime)
        {
            return new CallbackInfo();
        }
        return data.callbackInfo;
    }
}
