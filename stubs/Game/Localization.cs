// Stand-in for the game's localization: the selected language, texts given back as they are, key names.
using UnityEngine;

public class Localization
{
    public static Localization m_instance;
    public static Localization instance => m_instance;

    private string language = "English";

    // Host side: the language the player chose in the game.
    public void SetLanguage(string name) => language = name;
    public string GetSelectedLanguage() => language;

    public string Localize(string text) => text;

    // The display name of the key a button is bound to.
    public string GetBoundKeyString(string button, bool emptyStringOnMissing)
    {
        KeyCode key = ZInput.ButtonKey(button);
        if (key == KeyCode.None) return emptyStringOnMissing ? "" : button;
        return ZInput.KeyCodeToDisplayName(key);
    }
}
