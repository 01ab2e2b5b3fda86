// Stand-in for UnityEngine.UI.Selectable, Button, Slider, ScrollRect and ToggleGroup (Unity UI, the project's modified version): plain values; no input reaches them here.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
        public Graphic targetGraphic { get; set; }
    }

    public class Button : Selectable
    {
    }

    public class Slider : Selectable
    {
        float m_Value;

        // The default range 0..1.
        public float value
        {
            get { return m_Value; }
            set { m_Value = Mathf.Clamp01(value); }
        }
    }

    public class ScrollRect : UIBehaviour
    {
        public RectTransform content { get; set; }
    }

    public class ToggleGroup : UIBehaviour
    {
        // The remembered selection of every group, by group name (the selected toggle's name).
        static Dictionary<string, string> s_sel_map = new Dictionary<string, string>();
    }
}
