using UnityEngine;

/// <summary>
/// Empty test behaviour with no effect at runtime.
/// </summary>
public class test : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }
}
