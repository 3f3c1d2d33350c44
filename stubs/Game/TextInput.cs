// Stand-in for the game's text box (TextInput), what it gives the text to (TextReceiver) and its input
// field (GUIFramework.GuiInputField).
using System.Runtime.CompilerServices;
using GUIFramework;
using TMPro;
using UnityEngine;

public interface TextReceiver
{
    string GetText();
    void SetText(string text);
}

public class TextInput : MonoBehaviour
{
    public static TextInput instance;

    public GameObject m_panel;
    public TMP_Text m_topic;
    public GuiInputField m_inputField;

    private TextReceiver receiver;
    private int limit;

    private void Awake() => instance = this;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool IsVisible() => instance && instance.m_panel.activeSelf;

    // Opens the box on the receiver's text, cut to the limit, and focuses the field.
    public void RequestText(TextReceiver sign, string topic, int charLimit)
    {
        receiver = sign;
        limit = charLimit;
        m_panel.SetActive(true);
        m_topic.text = topic;
        m_inputField.characterLimit = charLimit;
        m_inputField.text = Cut(sign.GetText());
        m_inputField.ActivateInputField();
    }

    // Enter gives the text to the receiver; Escape cancels.
    private void Update()
    {
        if (!m_panel.activeSelf) return;
        if (ZInput.GetKeyDown(KeyCode.Return) || ZInput.GetKeyDown(KeyCode.KeypadEnter))
        {
            Hide();
            receiver.SetText(Cut(m_inputField.text));
        }
        else if (ZInput.GetKeyDown(KeyCode.Escape)) Hide();
    }

    private void Hide()
    {
        m_inputField.DeactivateInputField();
        m_panel.SetActive(false);
    }

    private string Cut(string text)
    {
        text = text ?? "";
        return limit > 0 && text.Length > limit ? text.Substring(0, limit) : text;
    }

    // The box: a panel (hidden) with the topic and the field, which has a text area with a placeholder and the text.
    internal static void Create(Transform gui)
    {
        TextInput box = GameUi.Rect("TextInput", gui, 1920f, 1080f).gameObject.AddComponent<TextInput>();
        box.m_panel = GameUi.Rect("panel", box.transform, 600f, 200f).gameObject;
        box.m_topic = GameUi.Text("topic", box.m_panel.transform, 560f, 40f, "");
        RectTransform field = GameUi.Rect("InputField", box.m_panel.transform, 560f, 44f);
        box.m_inputField = field.gameObject.AddComponent<GuiInputField>();
        box.m_inputField.textViewport = GameUi.Rect("Text Area", field, 540f, 40f);
        box.m_inputField.placeholder = GameUi.Text("Placeholder", box.m_inputField.textViewport, 540f, 40f, "");
        box.m_inputField.textComponent = GameUi.Text("Text", box.m_inputField.textViewport, 540f, 40f, "");
        box.m_panel.SetActive(false);
    }
}

namespace GUIFramework
{
    public class OnInputSubmitEvent : UnityEngine.Events.UnityEvent<string>
    {
    }

    // The game's input field, with its own submit event.
    public class GuiInputField : TMP_InputField
    {
        public OnInputSubmitEvent OnInputSubmit = new OnInputSubmitEvent();
    }
}
