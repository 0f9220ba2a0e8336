// Stand-in for Unity's UI package (UnityEngine.UI): widgets are plain state that the game sets and
// the stand-in's renderer (the `show` command) prints; `set` is the player's input into a widget.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color { get; set; } = Color.white;
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }

    public class Shadow : Behaviour
    {
        public Color effectColor { get; set; }
    }

    public class Selectable : Behaviour, ISettable
    {
        public virtual void SetValue(string value) { throw new Exception("nothing to set on " + name); }
    }

    public class Button : Selectable { }

    public class Toggle : Selectable
    {
        public bool isOn { get; set; }
        public override void SetValue(string value) { isOn = bool.Parse(value); }
    }

    public class InputField : Selectable
    {
        public string text { get; set; } = "";
        // typing shows the text in the field's label, its textComponent (the child "Text")
        public override void SetValue(string value) { text = value; transform.Find("Text").GetComponent<Text>().text = value; }
    }

    public class Dropdown : Selectable
    {
        public class OptionData
        {
            public string text;
            public OptionData(string text) { this.text = text; }
        }
        public List<OptionData> options { get; set; } = new List<OptionData>();
        public int value { get; set; }
        public void AddOptions(List<string> texts) { options.AddRange(texts.Select(t => new OptionData(t))); }
        public void ClearOptions() { options.Clear(); }
        // the player picks an option by its number or its text
        public override void SetValue(string s) { value = int.TryParse(s, out int i) ? i : options.FindIndex(o => o.text == s); }
    }

    // the player's drag: `set` scrolls to a horizontal position, 0 (left) to 1 (right)
    public class ScrollRect : Behaviour, ISettable
    {
        public UnityEvent<Vector2> onValueChanged { get; } = new UnityEvent<Vector2>();
        public void SetValue(string s) { onValueChanged.Invoke(new Vector2(float.Parse(s, System.Globalization.CultureInfo.InvariantCulture), 0)); }
    }
}
