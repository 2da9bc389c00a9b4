// Stand-in for Unity (not Unity's code): UI texts, images, buttons and toggles, their events, and TextMeshPro's text.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) => calls.Add(call);

        public void Invoke()
        {
            foreach (var call in calls)
                Engine.Run(() => call());
        }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => calls.Add(call);

        public void Invoke(T0 arg0)
        {
            foreach (var call in calls)
                Engine.Run(() => call(arg0));
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        [SerializeField] string m_Text = "";

        // Set to null, it reads "" as in Unity.
        public string text { get => m_Text; set => m_Text = value ?? ""; }
    }

    public class Image : Graphic { }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();
    }

    public class Toggle : MonoBehaviour
    {
        /// <summary>
        /// Setting isOn in this stub only changes the field and never invokes onValueChanged,
        /// unlike Unity's Toggle, whose isOn setter notifies listeners when the value changes.
        /// </summary>
        public bool isOn;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.MonoBehaviour
    {
        public string text = "";

        public void SetText(string sourceText) => text = sourceText;

        public void SetText(string sourceText, bool syncTextInputBox) => text = sourceText;
    }
}
