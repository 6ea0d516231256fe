// Stand-in for Unity's UI and events (not Unity itself): the members this game's scripts call, and a tap
// for the host: a Button runs onClick, a Toggle flips and runs onValueChanged, when they can be used.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    // A persistent listener names a script type and a method; the script is the nearest one of that type
    // on the sender or above it, and a method that takes the sender's type is handed the sender.
    public abstract class UnityEventBase
    {
        internal readonly List<string> persistentCalls = new List<string>();

        internal void InvokePersistent(Component sender, object value)
        {
            foreach (string call in persistentCalls)
            {
                int dot = call.LastIndexOf('.');
                Type type = Prefab.FindType(call.Substring(0, dot));
                var target = type == null ? null : sender.FindInParents(type) as MonoBehaviour;
                if (target == null) { Debug.LogError("No " + call + " found for " + sender.name); continue; }
                string methodName = call.Substring(dot + 1);
                var method = PlayerLoop.FindMethod(type, methodName, 1);
                if (method == null) PlayerLoop.Call(target, methodName, true);
                else PlayerLoop.Call(target, methodName, true, method.GetParameters()[0].ParameterType.IsInstanceOfType(sender) ? sender : value);
            }
        }
    }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        internal void Invoke(Component sender)
        {
            InvokePersistent(sender, null);
            foreach (UnityAction call in listeners.ToList())
            {
                try { call(); } catch (Exception e) { Debug.LogException(e); }
            }
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        internal void Invoke(Component sender, T0 value)
        {
            InvokePersistent(sender, value);
            foreach (UnityAction<T0> call in listeners.ToList())
            {
                try { call(value); } catch (Exception e) { Debug.LogException(e); }
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public void SetNativeSize() { }
    }

    public class GraphicRaycaster : Behaviour { }

    public class Selectable : Behaviour
    {
        public bool interactable = true;

        // The host's tap: it reaches the control only when the control can be used.
        public void Tap()
        {
            if (isActiveAndEnabled && interactable) OnTap();
        }
        protected virtual void OnTap() { }
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
        protected override void OnTap() { onClick.Invoke(this); }
    }

    public class Toggle : Selectable
    {
        public bool isOn;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
        protected override void OnTap()
        {
            isOn = !isOn;
            onValueChanged.Invoke(this, isOn);
        }
    }

    public class Slider : Selectable { }
}
