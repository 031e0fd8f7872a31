using UnityEngine;

/// <summary>
/// Prefabs by name, through Resources.
/// </summary>
public static class PrefabManager
{
    public static GameObject Load(string name)
    {
        return Resources.Load<GameObject>(name);
    }

    public static GameObject New(string name)
    {
        return Object.Instantiate(Load(name));
    }
}
