// Stand-in for the game's map (Minimap): small and large modes, the large map's view and its parts,
// world to map to GUI positions, and the map's own clicks.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;

public class Minimap : MonoBehaviour
{
    public enum MapMode { None, Small, Large }

    public static Minimap instance;

    public MapMode m_mode;
    public float inputDelay;
    // The large map's view centre, from the player, in world units.
    public Vector3 m_mapOffset;
    public GameObject m_largeRoot;
    public RawImage m_mapImageLarge;
    public RectTransform m_pinRootLarge;
    public GameObject m_pinNamePrefab;
    public Toggle m_publicPosition;
    public List<GameObject> m_hints = new List<GameObject>();
    public bool[] m_visibleIconTypes = NewFilter();
    public bool m_pinUpdateRequired;
    // The map texture covers m_textureSize * m_pixelSize world units, centred on the world's origin.
    public int m_textureSize = 2048;
    public float m_pixelSize = 12f;

    // How often the game's own click handling ran, for tests to see.
    public int m_leftClicks, m_rightClicks, m_middleClicks;

    // The large map shows LargeZoom of the texture's height.
    private float largeZoom = 0.1f;
    public float LargeZoom
    {
        get => largeZoom;
        set => largeZoom = Mathf.Clamp(value, 0.01f, 1f);
    }

    // The frame the mode last changed, so the key that changed it doesn't change it back.
    private int modeFrame = -1;

    private static bool[] NewFilter()
    {
        var all = new bool[20];
        for (int i = 0; i < all.Length; i++) all[i] = true;
        return all;
    }

    private void Awake() => instance = this;

    public static bool IsOpen() => instance && instance.m_mode == MapMode.Large;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetMapMode(MapMode mode)
    {
        m_mode = mode;
        modeFrame = Time.frameCount;
        m_largeRoot.SetActive(mode == MapMode.Large);
    }

    // The Map button opens the large map (while no text box is in use) and closes it; Escape or B close it.
    private void Update()
    {
        bool free = !TextInput.IsVisible();
        if (modeFrame != Time.frameCount)
        {
            if (ZInput.GetButtonDown("Map") || ZInput.GetButtonDown("JoyMap"))
            {
                if (m_mode == MapMode.Large) SetMapMode(MapMode.Small);
                else if (m_mode == MapMode.Small && free) SetMapMode(MapMode.Large);
            }
            else if (m_mode == MapMode.Large && free && (ZInput.GetKeyDown(KeyCode.Escape) || ZInput.GetButtonDown("JoyButtonB")))
            {
                SetMapMode(MapMode.Small);
            }
        }
        UpdateMap(Player.m_localPlayer, Time.deltaTime, m_mode == MapMode.Large);
    }

    // When it takes input, this frame's mouse clicks go to the map's handlers.
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateMap(Player player, float dt, bool takeInput)
    {
        if (!takeInput) return;
        if (ZInput.GetMouseButtonDown(0)) OnMapLeftClick();
        if (ZInput.GetMouseButtonDown(1)) RemovePinUnderPointer();
        if (ZInput.GetMouseButtonDown(2)) OnMapMiddleClick();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnMapLeftClick() => m_leftClicks++;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void RemovePinUnderPointer() => m_rightClicks++;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnMapMiddleClick() => m_middleClicks++;

    // 0..1 over the texture.
    public void WorldToMapPoint(Vector3 p, out float mx, out float my)
    {
        float size = m_textureSize * m_pixelSize;
        mx = p.x / size + 0.5f;
        my = p.z / size + 0.5f;
    }

    // From the image's lower left corner: the view is centred on the player plus m_mapOffset.
    public Vector2 MapPointToLocalGuiPos(float mx, float my, RawImage img)
    {
        Rect r = img.rectTransform.rect;
        Vector3 centre = (Player.m_localPlayer ? Player.m_localPlayer.transform.position : Vector3.zero) + m_mapOffset;
        WorldToMapPoint(centre, out float cx, out float cy);
        float perMap = r.height / LargeZoom;
        return new Vector2((mx - cx) * perMap + r.width / 2f, (my - cy) * perMap + r.height / 2f);
    }

    public bool IsPointVisible(Vector3 p, RawImage map)
    {
        WorldToMapPoint(p, out float mx, out float my);
        Vector2 at = MapPointToLocalGuiPos(mx, my, map);
        Rect r = map.rectTransform.rect;
        return at.x >= 0f && at.y >= 0f && at.x <= r.width && at.y <= r.height;
    }

    // Host side: where a world point shows on the screen on the large map.
    public Vector2 ScreenPointOf(Vector3 world)
    {
        var corners = new Vector3[4];
        m_mapImageLarge.rectTransform.GetWorldCorners(corners);
        WorldToMapPoint(world, out float mx, out float my);
        return (Vector2)corners[0] + MapPointToLocalGuiPos(mx, my, m_mapImageLarge);
    }

    // The map in small mode; the large one full-screen with its image, pins, pin label, public
    // position toggle and key hints.
    internal static void Create(Transform gui)
    {
        Minimap map = GameUi.Rect("Minimap", gui, 1920f, 1080f).gameObject.AddComponent<Minimap>();
        Transform large = GameUi.Rect("large", map.transform, 1920f, 1080f);
        map.m_largeRoot = large.gameObject;
        RectTransform image = GameUi.Rect("map", large, 1920f, 1080f);
        map.m_mapImageLarge = image.gameObject.AddComponent<RawImage>();
        map.m_pinRootLarge = GameUi.Rect("pins", image, 1920f, 1080f);

        map.m_pinNamePrefab = GameUi.Rect("PinName", map.transform, 200f, 30f).gameObject;
        GameUi.Text("Name", map.m_pinNamePrefab.transform, 200f, 30f, "");
        map.m_pinNamePrefab.SetActive(false);

        RectTransform publicPosition = GameUi.Rect("PublicPosition", large, 30f, 30f);
        map.m_publicPosition = publicPosition.gameObject.AddComponent<Toggle>();
        Image box = GameUi.Rect("Box", publicPosition, 30f, 30f).gameObject.AddComponent<Image>();
        map.m_publicPosition.targetGraphic = map.m_publicPosition.graphic = box;
        GameUi.Text("Label", publicPosition, 200f, 30f, "Public position").gameObject.AddComponent<Localize>();
        UIGamePad hotkey = GameUi.Rect("gamepad", publicPosition, 30f, 30f).gameObject.AddComponent<UIGamePad>();
        hotkey.m_hint = GameUi.Rect("hint", hotkey.transform, 40f, 30f).gameObject;

        map.m_hints.Add(GameUi.Rect("KeyHints", large, 600f, 40f).gameObject);
        map.m_hints.Add(GameUi.Rect("PadHints", large, 600f, 40f).gameObject);
        map.SetMapMode(MapMode.Small);
    }
}
