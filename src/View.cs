using System;

/// <summary>
/// Base of a view opened by ViewRoot; Current is the open instance of T.
/// </summary>
public class View<T> : EXBehaviour where T : View<T>
{
    public static T Current;

    /// <summary>
    /// What ViewRoot.OpenView takes to open T: its prefab's name.
    /// </summary>
    public static string Info => typeof(T).Name;

    public Action onRemove;

    public override void EXAwake()
    {
        base.EXAwake();
        Current = (T)this;
    }

    public override void EXOnDestroy()
    {
        base.EXOnDestroy();
        if (Current == this)
        {
            Current = null;
        }
    }
}
