// Stand-in for a button's persistent click call, as the engine's scene and prefab assets hold it:
// the script and method that a click calls, or the view that it opens, or else the top view closed.
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class ClickBinding : MonoBehaviour
{
    public MonoBehaviour target;
    public string method;
    public string view;

    void Awake()
    {
        GetComponent<Button>().onClick.AddListener(Click);
    }

    void Click()
    {
        if (!string.IsNullOrEmpty(view))
        {
            ViewRoot.Main.OpenView(view);
        }
        else if (target == null)
        {
            ViewRoot.Main.ReturnLastView(1);
        }
        else
        {
            target.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance).Invoke(target, null);
        }
    }
}
