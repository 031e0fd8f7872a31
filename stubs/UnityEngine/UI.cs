// Stand-in for the Unity engine (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems, CanvasGroup): UI components, UnityEvent, drag events.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool blocksRaycasts = true;
        public bool interactable = true;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public abstract class UnityEventBase
    {
        [NonSerialized] internal readonly List<Delegate> calls = new List<Delegate>();

        public void RemoveAllListeners() => calls.Clear();

        // Instantiate copies the listeners (they stand in for the ones set in the editor),
        // pointing those aimed at objects inside the cloned hierarchy at their clones.
        internal UnityEventBase CloneWith(IDictionary<Object, Object> map)
        {
            // Unity's Instantiate keeps only listeners set in the editor and drops those added by
            // AddListener; here every listener is copied, runtime ones included.
            var copy = (UnityEventBase)Activator.CreateInstance(GetType(), true);
            foreach (var d in calls)
                copy.calls.Add(d.Target is Object o && map.TryGetValue(o, out var clone) ? Delegate.CreateDelegate(d.GetType(), clone, d.Method) : d);
            return copy;
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => calls.Add(call);

        // Each listener runs alone: an exception is logged and the rest still run.
        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray()) Engine.Call(() => call());
        }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }

    public interface IDragHandler : IEventSystemHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public class PointerEventData
    {
        public Vector2 delta { get; set; }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        [SerializeField] Color m_Color = Color.white;
        public virtual Color color { get => m_Color; set => m_Color = value; }
    }

    public class Image : Graphic
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] float m_FillAmount = 1;

        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }

        public void SetNativeSize()
        {
            if (m_Sprite != null) ((RectTransform)transform).sizeDelta = m_Sprite.size;
        }
    }

    public class Text : Graphic
    {
        [SerializeField] string m_Text = "";
        public virtual string text { get => m_Text; set => m_Text = value ?? ""; }
    }

    public class Selectable : MonoBehaviour
    {
        [SerializeField] bool m_Interactable = true;
        public bool interactable { get => m_Interactable; set => m_Interactable = value; }
    }

    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : Events.UnityEvent { }

        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get => m_OnClick; set => m_OnClick = value; }
    }

    public class InputField : Selectable
    {
        [SerializeField] string m_Text = "";
        public string text { get => m_Text; set => m_Text = value ?? ""; }
    }

    public class HorizontalLayoutGroup : MonoBehaviour
    {
        [SerializeField] float m_Spacing;
        public float spacing { get => m_Spacing; set => m_Spacing = value; }

        // Layout phase: active children side by side from x = 0, each after the previous one's width and the spacing; y kept.
        internal void Arrange()
        {
            // Unlike Unity's layout group, padding, child alignment, pivots and preferred sizes
            // play no part: each active child's localPosition.x is set to the running x, which
            // then grows by its stored sizeDelta.x.
            float x = 0;
            foreach (var child in transform.children)
            {
                if (!child.go.activeSelf) continue;
                var p = child.localPosition;
                child.localPosition = new Vector3(x, p.y, p.z);
                x += ((RectTransform)child).sizeDelta.x + m_Spacing;
            }
        }
    }
}
