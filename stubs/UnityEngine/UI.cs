// Stand-in for Unity UI (UnityEngine.UI, UnityEngine.Events): buttons, sliders, input fields, texts and images
// that keep their state and fire their events; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent : ICopyable
    {
        private List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() { foreach (UnityAction a in listeners.ToArray()) a(); }
        object ICopyable.copy() => Activator.CreateInstance(GetType());
    }

    public class UnityEvent<T0> : ICopyable
    {
        private List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void Invoke(T0 arg) { foreach (UnityAction<T0> a in listeners.ToArray()) a(arg); }
        object ICopyable.copy() => Activator.CreateInstance(GetType());
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class UIBehaviour : MonoBehaviour { }

    public class Canvas : Behaviour
    {
    }

    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        /// <summary>Sizes the rect to the sprite's pixels.</summary>
        public void SetNativeSize() { if (sprite != null && transform is RectTransform rt) rt.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height); }
    }

    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;
        public bool resizeTextForBestFit;
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        public float maxValue = 1f;
        public bool wholeNumbers;
        private float current;
        public float value
        {
            get => current;
            set
            {
                // The lower bound is always 0, as there is no minValue, unlike Unity's Slider,
                // which clamps between minValue and maxValue.
                float v = Mathf.Clamp(value, 0, maxValue);
                if (wholeNumbers) v = Mathf.Round(v);
                if (v == current) return;
                current = v;
                onValueChanged.Invoke(v);
            }
        }
        /// <summary>
        /// This only clamps, while Unity also rounds here when wholeNumbers is set.
        /// </summary>
        public void SetValueWithoutNotify(float v) => current = Mathf.Clamp(v, 0, maxValue);
    }

    public class Scrollbar : Selectable
    {
    }

    public class InputField : Selectable
    {
        public class OnChangeEvent : UnityEvent<string> { }
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        private string current = "";
        public string text { get => current; set { string v = value ?? ""; if (v == current) return; current = v; onValueChanged.Invoke(v); } }
    }
}
