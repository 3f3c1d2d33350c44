// Stand-in for TextMeshPro: text components with sizes measured from the text, and the input field.
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
    public enum TextAlignmentOptions { TopLeft, Top, TopRight, Left, Center, Right, MidlineLeft, Midline, MidlineRight, BottomLeft, Bottom, BottomRight }
    [Flags] public enum FontStyles { Normal = 0, Bold = 1, Italic = 2, Underline = 4, LowerCase = 8, UpperCase = 16, SmallCaps = 32 }
    public enum TextWrappingModes { NoWrap, Normal, PreserveWhitespace, PreserveWhitespaceNoWrap }
    public enum TextOverflowModes { Overflow, Ellipsis, Masking, Truncate }

    public class TMP_FontAsset : UnityEngine.Object { }
    public class TMP_SpriteAsset : UnityEngine.Object { }

    public class TMP_Text : MaskableGraphic
    {
        private static readonly Regex Tags = new Regex("<[^>]*>");

        public string text { get; set; } = "";
        public TMP_FontAsset font { get; set; }
        public Material fontSharedMaterial { get; set; }
        public FontStyles fontStyle { get; set; }
        public TMP_SpriteAsset spriteAsset { get; set; }
        public float fontSize { get; set; } = 36f;
        public float fontSizeMin { get; set; } = 18f;
        public float fontSizeMax { get; set; } = 72f;
        public bool enableAutoSizing { get; set; }
        public TextAlignmentOptions alignment { get; set; } = TextAlignmentOptions.TopLeft;
        public bool richText { get; set; } = true;
        public TextWrappingModes textWrappingMode { get; set; } = TextWrappingModes.Normal;
        public TextOverflowModes overflowMode { get; set; }

        // Width: half the size per visible character of the longest line (rich-text tags left out); height: 1.2 sizes a line.
        public Vector2 GetPreferredValues(string text) => Measure(text, fontSize);

        private Vector2 Measure(string value, float size)
        {
            string[] lines = (richText ? Tags.Replace(value ?? "", "") : value ?? "").Split('\n');
            return new Vector2(lines.Max(l => l.Length) * size * 0.5f, lines.Length * size * 1.2f);
        }

        // With auto-sizing: the largest size in [min, max] at which the text fits the rect's width.
        public void ForceMeshUpdate()
        {
            if (!enableAutoSizing) return;
            float perSize = Measure(text, 1f).x;
            // Only the width decides the size here, whereas TextMeshPro's auto-sizing also shrinks
            // the text until it fits the rect's height.
            float fits = perSize > 0 && rectTransform ? rectTransform.rect.width / perSize : fontSizeMax;
            fontSize = Mathf.Clamp(fits, fontSizeMin, fontSizeMax);
        }
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TMP_InputField : Selectable
    {
        public enum LineType { SingleLine, MultiLineSubmit, MultiLineNewline }
        public class OnChangeEvent : UnityEvent<string> { }
        public class SubmitEvent : UnityEvent<string> { }
        public class SelectionEvent : UnityEvent<string> { }

        // The one field that has the keyboard.
        private static TMP_InputField focused;
        internal static TMP_InputField Focused => focused && focused.isActiveAndEnabled ? focused : null;

        private string value = "";
        public string text
        {
            get => value;
            set { if (this.value == (value ?? "")) return; SetTextWithoutNotify(value); onValueChanged.Invoke(this.value); }
        }
        // The text component shows the text; the placeholder only while there is none.
        public void SetTextWithoutNotify(string input)
        {
            value = input ?? "";
            if (textComponent) textComponent.text = value;
            if (placeholder) placeholder.enabled = value.Length == 0;
        }

        // The whole text is selected on focus (onFocusSelectAll) until the caret is set or a key replaces it.
        private bool allSelected;
        private int caret;
        public int stringPosition { get => caret; set { caret = value; allSelected = false; } }
        public Graphic placeholder { get; set; }
        public TMP_Text textComponent { get; set; }
        public RectTransform textViewport { get; set; }
        public int characterLimit { get; set; }
        public LineType lineType { get; set; }
        public bool onFocusSelectAll { get; set; } = true;
        public bool restoreOriginalTextOnEscape { get; set; } = true;
        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
        public SubmitEvent onSubmit { get; set; } = new SubmitEvent();
        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
        public SelectionEvent onDeselect { get; set; } = new SelectionEvent();

        public bool isFocused => Focused == this;

        public void ActivateInputField()
        {
            focused = this;
            stringPosition = value.Length;
            allSelected = onFocusSelectAll && value.Length > 0;
        }

        public void DeactivateInputField()
        {
            if (focused == this) focused = null;
        }

        internal void Type(char c)
        {
            if (char.IsControl(c)) return;
            if (allSelected) SetTextWithoutNotify("");
            if (characterLimit > 0 && value.Length >= characterLimit) return;
            text = value + c;
            stringPosition = value.Length;
        }

        internal void Backspace()
        {
            if (value.Length == 0) return;
            text = allSelected ? "" : value.Substring(0, value.Length - 1);
            stringPosition = value.Length;
        }

        // Enter: lets go of the keyboard, then submits and ends the edit.
        internal void Submit()
        {
            DeactivateInputField();
            onSubmit.Invoke(value);
            onEndEdit.Invoke(value);
        }
    }
}
