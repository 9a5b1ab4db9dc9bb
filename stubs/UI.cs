// Stand-in for the Unity engine (not Unity's code): events, the event system's pointer data and
// handlers, and plain UI: screen-space rects, graphics, buttons, fields, sliders and the raycaster.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    // Listeners whose target is a scene object are remapped by Instantiate, like persistent calls.
    [Serializable]
    public class UnityEventBase
    {
        protected List<Delegate> m_Calls = new List<Delegate>();
        protected void Call(params object[] args) { foreach (Delegate d in m_Calls.ToList()) d.DynamicInvoke(args); }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { m_Calls.Add(call); }
        public void Invoke() { Call(); }
    }

    [Serializable]
    public abstract class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { m_Calls.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { m_Calls.Remove(call); }
        public void Invoke(T0 arg0) { Call(arg0); }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour { }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position;
        public Vector2 pressPosition;
        public int pointerId;
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }

    public enum EventTriggerType { PointerDown = 2, PointerUp = 3 }

    // Calls its entries' callbacks for the pointer events it receives.
    public class EventTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        [Serializable]
        public class TriggerEvent : UnityEvent<BaseEventData> { }

        [Serializable]
        public class Entry
        {
            public EventTriggerType eventID;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> triggers = new List<Entry>();

        void Execute(EventTriggerType id, BaseEventData data)
        {
            foreach (Entry e in triggers.Where(e => e.eventID == id)) e.callback.Invoke(data);
        }
        public void OnPointerDown(PointerEventData eventData) { Execute(EventTriggerType.PointerDown, eventData); }
        public void OnPointerUp(PointerEventData eventData) { Execute(EventTriggerType.PointerUp, eventData); }
    }
}

namespace UnityEngine
{
    // Its position is in screen pixels (a screen-space canvas at scale 1); sizeDelta is its size.
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);

        internal bool Holds(Vector2 point)
        {
            Vector2 half = Vector3.Scale(lossyScale, sizeDelta) * 0.5f, c = position;
            return Math.Abs(point.x - c.x) <= Math.Abs(half.x) && Math.Abs(point.y - c.y) <= Math.Abs(half.y);
        }
    }

    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            // The camera is ignored and true is always returned here, unlike Unity, which projects
            // through the camera and returns false when the point does not reach the rect's plane.
            localPoint = rect.InverseTransformPoint(screenPoint);
            return true;
        }
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    /// <summary>
    /// This stub's button handles no pointer clicks, so onClick runs only when invoked directly and
    /// interactable changes nothing here, whereas Unity's Button invokes onClick on a click while
    /// interactable.
    /// </summary>
    public class Button : MonoBehaviour
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class InputField : MonoBehaviour
    {
        public string text = "";
    }

    public class Slider : MonoBehaviour
    {
        public float value;
    }

    public class VerticalLayoutGroup : MonoBehaviour { }
    public class ContentSizeFitter : MonoBehaviour { }
    public class ToggleGroup : MonoBehaviour { }

    public class GraphicRaycaster : MonoBehaviour
    {
        // The active graphics under the point, topmost (drawn last) first.
        public void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
            foreach (Graphic g in GetComponentsInChildren<Graphic>().Reverse())
                if (g.enabled && ((RectTransform)g.transform).Holds(eventData.position))
                    resultAppendList.Add(new RaycastResult { gameObject = g.gameObject });
        }
    }
}
