// Stand-in for the game's inventory screen: shown or hidden, and the UI templates the mod copies.
using System.Runtime.CompilerServices;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class InventoryGui : MonoBehaviour
{
    public static InventoryGui instance;

    public Button m_craftButton;
    public Button m_tabCraft;
    public Scrollbar m_recipeListScroll;
    public GameObject m_recipeElementPrefab;
    public TMP_Text m_recipeDecription;   // so spelled in the game

    // The screen itself, active while the inventory is open.
    private GameObject root;

    private void Awake() => instance = this;

    public static bool IsVisible() => instance && instance.root.activeSelf;

    public void Show() => root.SetActive(true);
    public void Hide() => root.SetActive(false);

    // The Inventory button opens and closes it, Escape closes it; not over the large map.
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Update()
    {
        if (Minimap.IsOpen()) return;
        if (ZInput.GetButtonDown("Inventory")) root.SetActive(!root.activeSelf);
        else if (ZInput.GetKeyDown(KeyCode.Escape)) Hide();
    }

    internal static void Create(Transform gui)
    {
        InventoryGui inv = GameUi.Rect("InventoryGui", gui, 1920f, 1080f).gameObject.AddComponent<InventoryGui>();
        Transform root = GameUi.Rect("root", inv.transform, 1200f, 800f);
        inv.root = root.gameObject;

        inv.m_craftButton = GameUi.Button("Craft", root, 200f, 50f, "Craft");
        UIGamePad hotkey = GameUi.Rect("gamepad", inv.m_craftButton.transform, 40f, 40f).gameObject.AddComponent<UIGamePad>();
        hotkey.m_hint = GameUi.Rect("hint", hotkey.transform, 120f, 40f).gameObject;
        inv.m_tabCraft = GameUi.Button("TabCraft", root, 120f, 40f, "Craft");
        inv.m_recipeListScroll = GameUi.Rect("RecipeListScroll", root, 10f, 600f).gameObject.AddComponent<Scrollbar>();
        inv.m_recipeDecription = GameUi.Text("RecipeDescription", root, 400f, 300f, "");

        // The recipe list's element: an inactive template.
        RectTransform element = GameUi.Rect("RecipeElement", root, 300f, 32f);
        element.gameObject.AddComponent<Image>();
        element.gameObject.AddComponent<Button>();
        GameUi.Rect("icon", element, 28f, 28f).gameObject.AddComponent<Image>();
        GameUi.Text("name", element, 200f, 32f, "");
        GameUi.Rect("selected", element, 300f, 32f);
        GameUi.Rect("Durability", element, 40f, 8f);
        GameUi.Rect("QualityLevel", element, 20f, 20f);
        element.gameObject.SetActive(false);
        inv.m_recipeElementPrefab = element.gameObject;

        inv.Hide();
    }
}
