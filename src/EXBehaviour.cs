/*
 * A base class that forwards Unity's lifecycle messages to virtual EX methods, skipping every one
 * of them while Preloading is true. Subclasses override the EX methods instead of the Unity
 * messages.
 */
using UnityEngine;

public class EXBehaviour : MonoBehaviour
{
    /// <summary>
    /// Static, so one flag gates every EXBehaviour; a callback skipped while it is set is not
    /// replayed afterwards.
    /// </summary>
    public static bool Preloading = false;

    public void Awake()
    {
        if (!Preloading) EXAwake();
    }
    public virtual void EXAwake()
    {

    }
    public void Start()
    {
        if (!Preloading) EXStart();
    }
    public virtual void EXStart()
    {

    }
    public void Update()
    {
        if (!Preloading) EXUpdate();
    }
    public virtual void EXUpdate()
    {
    }
    public void LateUpdate()
    {
        if (!Preloading) EXLateUpdate();
    }
    public virtual void EXLateUpdate()
    {

    }
    public void FixedUpdate() {
        if (!Preloading) EXFixedUpdate();
    }
    public virtual void EXFixedUpdate() { }


    public void OnDestroy()
    {
        if (!Preloading) EXOnDestroy();
    }
    public virtual void EXOnDestroy() { }



    public void OnEnable()
    {
        if (!Preloading) EXOnEnable();
    }
    public virtual void EXOnEnable() { }

    public void OnDisable()
    {
        if (!Preloading) EXOnDisable();
    }
    public virtual void EXOnDisable() { }
}
