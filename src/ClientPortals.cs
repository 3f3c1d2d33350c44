/*
 * Holds option enums for list tabs, picker views and label colours, plus two small UI behaviours:
 * one passes a row's stored index to pointer-enter and middle-click callbacks, the other shows or
 * hides an object each frame depending on an input field's text.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;

namespace ClientPortals
{
    public enum ListTab { All, Favorites, Ignored }
    public enum PickerView { Last, List, Map }

    /// <summary>
    /// Custom comes first, so it is the zero value and the default for an unset LabelColor.
    /// </summary>
    public enum LabelColor {
        Custom, White, SoftGold, Red, Green, Blue, Yellow, Cyan, Magenta, Orange,
        RGBCycleSlow, RGBCycleMedium, RGBCycleFast,
    }

    // Reports pointer-enter and middle-click on a row with the row's index.
    internal sealed class RowHover : MonoBehaviour, IPointerEnterHandler, IPointerClickHandler {
        public int Index;
        public Action<int> OnEnter;
        public Action<int> OnMiddleClick;
        public void OnPointerEnter(PointerEventData eventData) => OnEnter?.Invoke(Index);
        public void OnPointerClick(PointerEventData eventData) {
            // Left and right clicks are ignored here.
            if (eventData.button == PointerEventData.InputButton.Middle) OnMiddleClick?.Invoke(Index);
        }
    }

    // Toggles its target active whenever the field has text.
    internal sealed class ShowWhenText : MonoBehaviour {
        public TMP_InputField Field;
        public GameObject Target;
        private void LateUpdate() {
            // A missing or destroyed Field counts as empty, so the target gets hidden.
            var want = Field && !string.IsNullOrEmpty(Field.text);
            // SetActive runs only when the state changes, not on every frame.
            if (Target && Target.activeSelf != want) Target.SetActive(want);
        }
    }
}

namespace System.Runtime.CompilerServices
{ [AttributeUsageAttribute(AttributeTargets.Assembly, AllowMultiple = true)]
    internal sealed class IgnoresAccessChecksToAttribute : Attribute { public IgnoresAccessChecksToAttribute(string assemblyName) {} } }
