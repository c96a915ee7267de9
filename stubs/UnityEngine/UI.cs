// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems): images,
// texts and buttons, and an event system that raycasts the pointer against them and clicks buttons.
// Own plain code.
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray()) call();
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;

        public void SetNativeSize()
        {
            if (transform is RectTransform rect && sprite != null) rect.sizeDelta = sprite.size;
        }
    }

    public class Text : Graphic
    {
        public string text = "";
        public Font font;
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : Events.UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
        public PointerEventData(EventSystem eventSystem) { }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    /// <summary>Raycasts the pointer and clicks the button that was pressed and released under it.</summary>
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current;
        Button pressed;

        void Awake() => current = this;

        /// <summary>The active, enabled buttons and raycast-target graphics under the pointer, topmost first.</summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            Vector2 p = eventData.position;
            if (p.x < 0 || p.y < 0 || p.x > Screen.width || p.y > Screen.height) return;
            List<Component> all = new List<Component>(Engine.All<Component>());
            for (int i = all.Count - 1; i >= 0; i--)
            {
                Component c = all[i];
                // An enabled Button counts as a hit by its own rect here, even with no graphic,
                // while Unity's raycasters hit only raycast-target graphics.
                bool hit = c is Button b && b.enabled || c is Graphic g && g.enabled && g.raycastTarget;
                if (hit && c.gameObject.activeInHierarchy && c.transform is RectTransform rect && rect.Holds(p))
                    raycastResults.Add(new RaycastResult { gameObject = c.gameObject });
            }
        }

        Button ButtonAt(Vector2 point)
        {
            List<RaycastResult> hits = new List<RaycastResult>();
            RaycastAll(new PointerEventData(this) { position = point }, hits);
            if (hits.Count == 0) return null;
            for (Transform t = hits[0].gameObject.transform; t != null; t = t.parent)
                if (t.GetComponent<Button>() is Button b) return b.enabled ? b : null;
            return null;
        }

        void Update()
        {
            if (Input.GetMouseButtonDown(0)) pressed = ButtonAt(Input.mousePosition);
            if (Input.GetMouseButtonUp(0))
            {
                if (pressed != null && ButtonAt(Input.mousePosition) == pressed) pressed.onClick.Invoke();
                pressed = null;
            }
        }
    }
}
