using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the open views, the last one on top.
/// </summary>
public class ViewRoot : EXBehaviour
{
    public static ViewRoot Main;

    public List<GameObject> views = new List<GameObject>();

    public override void EXAwake()
    {
        base.EXAwake();
        Main = this;
        // The views already under the root, such as the game view, are the first open ones.
        for (int i = 0; i < transform.childCount; i++)
        {
            views.Add(transform.GetChild(i).gameObject);
        }
    }

    public void OpenView(string info)
    {
        var view = PrefabManager.New(info);
        view.transform.SetParent(transform, false);
        view.transform.SetAsLastSibling();
        views.Add(view);
    }

    /// <summary>
    /// Removes the n top views, each running its onRemove.
    /// </summary>
    public void ReturnLastView(int n)
    {
        for (int i = 0; i < n && views.Count > 0; i++)
        {
            var view = views[views.Count - 1];
            views.RemoveAt(views.Count - 1);
            foreach (var item in view.GetComponents<MonoBehaviour>())
            {
                (item.GetType().GetField("onRemove")?.GetValue(item) as Action)?.Invoke();
            }
            Destroy(view);
        }
    }
}
