using System;
using System.Collections.Generic;
using System.Text;
using GUIFramework;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.UI;

namespace ClientPortals;

/// The list of known portals of the portal you are at.
internal static class ListWindow
{
    private const float W = 620, H = 776, Side = 30;
    private const float ListTop = 196, ListHeight = 408, Inner = 6;
    private const int PageRows = 8;
    private const float CloseDistance = 6f;

    private static TeleportWorld source;
    /// <summary>
    /// closedFrame starts far in the past, so BlocksInput is false before the list has ever been
    /// closed: frameCount minus -100 is well above 2.
    /// </summary>
    private static int openFrame, closedFrame = -100;
    private static ListTab tab;
    private static string search = "";
    private static List<PortalEntry> rows = new();
    private static int selected = -1, hidden;
    private static PortalPos? selectedKey;
    /// Keys and paging move the selection; the mouse resting under the rows does not.
    private static bool mouseSelects = true, scrollToSelected;
    private static Vector3 lastMouse;
    private static bool keysReleased;
    private static readonly StringBuilder typed = new();
    /// Focus the search box once the opening keys are released; not on the pad and not when
    /// the list itself was asked for.
    private static bool focusSearchWhenFree;
    /// Frames left in which the caret is put at the end of the search box after focusing it.
    private static int caretToEnd;

    private static GameObject root;
    private static TMP_Text title, from, footer, hints, empty;
    private static GuiInputField searchField;
    private static Button tabAll, tabFavorites, tabIgnored, sortButton, mapButton, closeButton;
    private static RectTransform viewport, content;
    private static ScrollRect scroll;
    private static Sprite portalIcon;
    private static bool renaming;
    /// Rows the list scrolls per wheel notch.
    private const int WheelRows = 1;

    private sealed class Row
    {
        public GameObject Go;
        public TMP_Text Name, Distance;
        public Image Icon, Star, Ignore, Rename;
        public GameObject Selected;
        public Button Button;
        public ColorBlock Colors;
        public SpriteState Sprites;
        /// On the pad the highlight colour is erased; the original colours live with the row
        /// so they can be put back.
        public bool HoverOff;
    }

    private static readonly List<Row> pool = new();
    private static float rowHeight = 34, rowPitch = 38;

    /// <summary>
    /// IsOpen stays true while a rename is running, even though root is then inactive. Update keeps
    /// ticking and input stays blocked until the list returns.
    /// </summary>
    public static bool IsOpen => source && root && (root.activeSelf || renaming);
    /// Also true for two frames after the list closes, so the key that closed it does not
    /// reach the game.
    public static bool BlocksInput => IsOpen
        || Time.frameCount - closedFrame <= 2;
    /// Which of the two is taking keys: the box only while it is taking them.
    private static bool SearchFocused => searchField && searchField.isFocused;

    ////// open and close ////////

    public static void Open(TeleportWorld portal, string filter = "", bool focusList = false,
        bool allTab = false)
    {
        // The window is built only on the first open. If there is no canvas yet, Build fails and
        // Open does nothing; the next call tries again.
        if (!root && !Build()) return;
        source = portal;
        if (allTab) tab = ListTab.All;

        // openFrame lets HandleInput ignore the key that opened the window.
        openFrame = Time.frameCount;
        renaming = false;
        search = filter ?? "";
        if (searchField) searchField.SetTextWithoutNotify(search);
        selected = 0;
        selectedKey = null;
        content.anchoredPosition = Vector2.zero;
        // On the pad the pointer never moves the highlight, so the hover-to-select rule starts
        // off.
        mouseSelects = !Pad.Active;
        lastMouse = ZInput.pointerPosition;
        // keysReleased holds typing and search focus back until every key from the opening press
        // is up.
        keysReleased = false;
        typed.Clear();
        // Typing is listened to only while the window is open; Close unhooks it again.
        ListenToTyping(true);
        root.SetActive(true);
        // Brought to the front so it draws over, and catches the pointer before, the other canvas
        // children.
        root.transform.SetAsLastSibling();

        Refresh();
        Render();
        // When the list itself was asked for, a resting mouse must not take the selection from the
        // first row.
        if (focusList) mouseSelects = false;
        focusSearchWhenFree = !focusList && !Pad.Active && searchField;
    }

    public static void Close()
    {
        // A second Close on a closed window returns here. That keeps closedFrame, and so the
        // BlocksInput window, from moving forward.
        if (!source && (!root || !root.activeSelf)) return;
        // source goes null first, so Update and Render stop treating the window as open.
        source = null; closedFrame = Time.frameCount; renaming = false;
        focusSearchWhenFree = false;
        ListenToTyping(false);
        // A focused box left behind would keep the keyboard away from the game.
        if (searchField) searchField.DeactivateInputField();
        if (root) root.SetActive(false);
        Ui.Deselect();
    }

    ////// the window, built once and reused ////////

    private static bool Build()
    {
        Transform canvasRoot = Ui.CanvasRoot;
        if (!canvasRoot) return false;

        portalIcon = Ui.PortalIcon();
        pool.Clear();
        RectTransform r = Ui.Stretch(Ui.Rect("ClientPortals List", canvasRoot));
        root = r.gameObject;
        // Invisible, but still a raycast target.
        root.AddComponent<Image>().color = new Color(0f, 0f, 0f, 0f);

        RectTransform panel = Ui.Rect("Panel", r);
        panel.anchorMin = panel.anchorMax = panel.pivot = new Vector2(0.5f, 0.5f);
        panel.sizeDelta = new Vector2(W, H);
        Ui.Panel(panel);

        title = Ui.Title(Ui.Place(Ui.Rect("Title", panel), Side, 16, W - 2 * Side, 46), 36);
        from = Ui.Body(Ui.Place(Ui.Rect("From", panel), Side, 62, W - 2 * Side, 28), 19, Ui.Beige,
            align: TextAlignmentOptions.Center);
        // The search box filters the list as it is typed in.
        searchField = Ui.InputField(panel);
        if (searchField)
        {
            Ui.Place((RectTransform)searchField.transform, Side, 98, W - 2 * Side, 40);
            searchField.onValueChanged.AddListener(OnSearch);
        }

        // A third of the width for each tab, after two 6-unit gaps. With W = 620: (620 − 60 − 12)
        // / 3 ≈ 182.7.
        float tabWidth = (W - 2 * Side - 12) / 3;
        tabAll = Ui.Tab(panel, "All", () => SetTab(ListTab.All));
        Ui.Place((RectTransform)tabAll.transform, Side, 148, tabWidth, 42);
        tabFavorites = Ui.Tab(panel, "Favorites", () => SetTab(ListTab.Favorites));
        Ui.Place((RectTransform)tabFavorites.transform, Side + tabWidth + 6, 148, tabWidth, 42);
        tabIgnored = Ui.Tab(panel, "Ignored", () => SetTab(ListTab.Ignored));
        Ui.Place((RectTransform)tabIgnored.transform, Side + 2 * (tabWidth + 6), 148, tabWidth, 42);

        RectTransform list = Ui.Place(Ui.Rect("List", panel), Side, ListTop, W - 2 * Side, ListHeight);
        Ui.Inset(list);
        // The extra 16 on the right keeps the rows clear of the scrollbar. The scrollbar sits 4 to
        // 14 units in from the list's edge.
        viewport = Ui.Stretch(Ui.Rect("Viewport", list), Inner, Inner, Inner + 16, Inner);
        // The mask is per viewport: another one in the list would clip pooled rows away.
        viewport.gameObject.AddComponent<RectMask2D>();
        viewport.gameObject.AddComponent<Image>().color = new Color(0, 0, 0, 0);
        content = Ui.Rect("Content", viewport);
        content.anchorMin = new Vector2(0, 1);
        content.anchorMax = new Vector2(1, 1);
        content.pivot = new Vector2(0.5f, 1);
        content.sizeDelta = Vector2.zero;

        scroll = list.gameObject.AddComponent<ScrollRect>();
        scroll.viewport = viewport;
        scroll.content = content;
        scroll.horizontal = false;
        scroll.movementType = ScrollRect.MovementType.Clamped;
        // Sensitivity 0 turns off the ScrollRect's own wheel handling. Wheel moves the content
        // instead, by whole rows.
        scroll.scrollSensitivity = 0;
        Scrollbar bar = Ui.Scrollbar(list);
        if (bar)
        {
            // Beside the viewport, outside the mask, along the right edge of the list.
            RectTransform bt = (RectTransform)bar.transform;
            bt.anchorMin = new Vector2(1, 0);
            bt.anchorMax = new Vector2(1, 1);
            bt.pivot = new Vector2(1, 0.5f);
            bt.offsetMin = new Vector2(-14, 6);
            bt.offsetMax = new Vector2(-4, -6);
            scroll.verticalScrollbar = bar;
            scroll.verticalScrollbarVisibility = ScrollRect.ScrollbarVisibility.AutoHide;
        }

        empty = Ui.Body(Ui.Stretch(Ui.Rect("Empty", list), Side, Side, Side, Side), 19, Ui.Dim,
            align: TextAlignmentOptions.Center);

        footer = Ui.Fit(Ui.Body(Ui.Place(Ui.Rect("Footer", panel), Side, 608, W - 2 * Side, 48), 16, Ui.Dim,
            align: TextAlignmentOptions.Center), 11);
        hints = Ui.Body(Ui.Place(Ui.Rect("Hints", panel), Side, 658, W - 2 * Side, Side), 18, Color.white,
            align: TextAlignmentOptions.Center);
        hints.textWrappingMode = TextWrappingModes.NoWrap;
        Ui.Fit(hints, 12);

        // Three buttons with two 10-unit gaps. With W = 620: (620 − 60 − 20) / 3 = 180 each.
        float btn = (W - 2 * Side - 20) / 3;
        float btnY = 698;
        sortButton = Ui.Button(panel, "Sort", ToggleSort);
        Ui.Place((RectTransform)sortButton.transform, Side, btnY, btn, 44);
        mapButton = Ui.Button(panel, "MapView", SwitchToMap);
        Ui.Place((RectTransform)mapButton.transform, Side + btn + 10, btnY, btn, 44);
        closeButton = Ui.Button(panel, "Close", Close);
        Ui.Place((RectTransform)closeButton.transform, Side + 2 * (btn + 10), btnY, btn, 44);

        // Rows take the height of the inventory's recipe element, never less than 34.
        GameObject prefab = InventoryGui.instance
            ? InventoryGui.instance.m_recipeElementPrefab : null;
        if (prefab) rowHeight = Mathf.Max(34, ((RectTransform)prefab.transform).rect.height);
        // Rows sit 4 units apart: pitch = height + 4.
        rowPitch = rowHeight + 4;

        root.SetActive(false);
        return true;
    }

    /// <summary>
    /// A row's index is fixed when it is made and never changes. The pool is reused by position, so
    /// row i always shows rows[i].
    /// </summary>
    private static Row NewRow(int index)
    {
        // A row is the game's list element: icon, name and the selection marker.
        GameObject go = Ui.ListRow(content);
        Row row = new Row { Go = go };
        if (row.Go)
        {
            row.Icon = row.Go.transform.Find("icon")?.GetComponent<Image>();
            row.Name = row.Go.transform.Find("name")?.GetComponent<TMP_Text>();
            row.Selected = row.Go.transform.Find("selected")?.gameObject;
            // The element's durability and quality parts mean nothing for a portal.
            foreach (string partName in new[] { "Durability", "QualityLevel" })
            {
                Transform part = row.Go.transform.Find(partName);
                if (part) part.gameObject.SetActive(false);
            }
        }
        else
        {
            // No list element: a plain button.
            RectTransform fake = Ui.Rect("Portal", content);
            row.Go = fake.gameObject;
            row.Go.AddComponent<Image>().color = new Color(0, 0, 0, 0.25f);
            row.Go.AddComponent<Button>();
        }

        RectTransform rt = (RectTransform)row.Go.transform;
        rt.anchorMin = new Vector2(0, 1);
        rt.anchorMax = new Vector2(1, 1);
        rt.pivot = new Vector2(0.5f, 1);
        rt.sizeDelta = new Vector2(0, rowHeight);
        // Row i starts i pitches below the top. With pitch 38, row 3 is at −114.
        rt.anchoredPosition = new Vector2(0, -index * rowPitch);

        if (row.Icon)
        {
            RectTransform i = row.Icon.rectTransform;
            i.anchorMin = i.anchorMax = new Vector2(0, 0.5f);
            i.pivot = new Vector2(0, 0.5f);
            i.anchoredPosition = new Vector2(6, 0);
            i.sizeDelta = new Vector2(rowHeight - 6, rowHeight - 6);
            row.Icon.color = Color.white;
        }

        if (!row.Name) row.Name = Ui.Body(Ui.Rect("name", rt), 19, Color.white, align: TextAlignmentOptions.Left);
        RectTransform n = row.Name.rectTransform;
        n.anchorMin = Vector2.zero;
        n.anchorMax = Vector2.one;
        n.offsetMin = new Vector2(rowHeight + 8, 0);
        n.offsetMax = new Vector2(-220, 0);
        row.Name.alignment = TextAlignmentOptions.MidlineLeft;
        row.Name.textWrappingMode = TextWrappingModes.NoWrap;
        row.Name.overflowMode = TextOverflowModes.Ellipsis;

        RectTransform d = Ui.Rect("distance", rt);
        d.anchorMin = new Vector2(1, 0); d.anchorMax = new Vector2(1, 1);
        d.pivot = new Vector2(1, 0.5f);
        d.offsetMin = new Vector2(-210, 0); d.offsetMax = new Vector2(-104, 0);
        row.Distance = Ui.Body(d, 16, Ui.Dim, align: TextAlignmentOptions.MidlineRight);
        row.Distance.textWrappingMode = TextWrappingModes.NoWrap;

        RectTransform st = Ui.Rect("star", rt);
        st.anchorMin = st.anchorMax = new Vector2(1, 0.5f);
        st.pivot = new Vector2(1, 0.5f);
        st.anchoredPosition = new Vector2(-10, 0);
        st.sizeDelta = new Vector2(24, 24);
        row.Star = st.gameObject.AddComponent<Image>();
        Button star = st.gameObject.AddComponent<Button>();
        star.navigation = new Navigation { mode = Navigation.Mode.None };
        // These handlers capture the slot index, not the entry, so they act on whatever entry
        // occupies that slot when clicked.
        star.onClick.AddListener(() => ToggleFavorite(index));

        RectTransform ig = Ui.Rect("ignore", rt);
        ig.anchorMin = ig.anchorMax = new Vector2(1, 0.5f);
        ig.pivot = new Vector2(1, 0.5f);
        ig.anchoredPosition = new Vector2(-42, 0);
        ig.sizeDelta = new Vector2(22, 22);
        row.Ignore = ig.gameObject.AddComponent<Image>();
        row.Ignore.sprite = Ui.NoSign;
        Button ignore = ig.gameObject.AddComponent<Button>();
        ignore.navigation = new Navigation { mode = Navigation.Mode.None };
        ignore.onClick.AddListener(() => ToggleIgnored(index));

        RectTransform re = Ui.Rect("rename", rt);
        re.anchorMin = re.anchorMax = new Vector2(1, 0.5f);
        re.pivot = new Vector2(1, 0.5f);
        re.anchoredPosition = new Vector2(-72, 0);
        re.sizeDelta = new Vector2(24, 24);
        row.Rename = re.gameObject.AddComponent<Image>();
        row.Rename.sprite = Ui.Dots;
        Button rename = re.gameObject.AddComponent<Button>();
        rename.navigation = new Navigation { mode = Navigation.Mode.None };
        rename.onClick.AddListener(() => Rename(index));

        // Both branches above leave a Button on the row's object, so this lookup finds one.
        row.Button = row.Go.GetComponent<Button>();
        // The button's own colours, kept so HoverLook can put them back.
        row.Colors = row.Button.colors;
        row.Sprites = row.Button.spriteState;
        row.Button.onClick.AddListener(() => TravelTo(index));
        RowHover hover = row.Go.AddComponent<RowHover>();
        hover.Index = index;
        // Hover selects only while the mouse has the selection; after keys or paging, a pointer
        // resting over a row leaves it alone.
        hover.OnEnter = i => { if (mouseSelects) Select(i, false); };
        hover.OnMiddleClick = ToggleIgnored;
        return row;
    }

    ////// the data ////////

    /// <summary>The search box's text filters the list and starts it over at the top.</summary>
    private static void OnSearch(string text)
    {
        search = text ?? "";
        selected = 0;
        selectedKey = null;
        content.anchoredPosition = Vector2.zero;
        Refresh();
    }

    private static void Refresh()
    {
        Vector3 position = PortalWorld.PositionOf(source);
        // hidden receives how many destinations the filter left out; the footer and the empty text
        // report it.
        rows = PortalWorld.DestinationsFrom(position, tab, search, out hidden);
        // The row follows its portal when the list rebuilds under it: a rename moves it to the
        // sorted spot its new name belongs in, and the cursor should land back on it.
        if (selectedKey is PortalPos key)
        {
            int index = rows.FindIndex(row => row.Key == key);
            if (index >= 0) selected = index;
        }
        // An empty list leaves nothing selected (−1). Otherwise the index is kept inside 0..Count
        // − 1, for example after the last row vanishes.
        selected = rows.Count == 0 ? -1 : Mathf.Clamp(selected, 0, rows.Count - 1);
        // The key is taken again after clamping, so the next rebuild follows the row now under the
        // cursor.
        selectedKey = selected < 0 ? null : rows[selected].Key;
    }

    /// <summary>Moves the highlight to a row and remembers its portal.</summary>
    private static void Select(int index, bool scrollIntoView)
    {
        // Select goes through Step with a zero move, so the index is normalised the same way as
        // key navigation.
        selected = Destinations.Step(index, 0, rows.Count);
        selectedKey = selected < 0 ? null : rows[selected].Key;
        if (scrollIntoView) scrollToSelected = true;
    }

    private static void SetTab(ListTab to)
    {
        if (tab == to) return;
        tab = to;
        selected = 0;
        selectedKey = null;
        content.anchoredPosition = Vector2.zero;
        Refresh();
    }

    /// <summary>Left and right, wrapping around at the ends.</summary>
    private static void StepTab(int step) => SetTab((ListTab)(((int)tab + step + 3) % 3));

    /// <summary>X, and the Sort button: cycles names, nearest, farthest — the shared setting, so
    /// the two lists always agree on the order.</summary>
    private static void ToggleSort()
    {
        // Changing the sort restarts the list at the top, because the old index means a different
        // portal in the new order.
        Plugin.SortBy.Value = Destinations.Next(Plugin.SortBy.Value);
        selected = 0;
        selectedKey = null;
        content.anchoredPosition = Vector2.zero;
        Refresh();
    }

    /// <summary>Middle click, Delete and the stick: ignores the row or takes it back.</summary>
    private static void ToggleIgnored(int index)
    {
        if (index < 0 || index >= rows.Count) return;
        Ignore(rows[index]);
        Refresh();
        // After an ignore the row can leave the tab, so the view scrolls to wherever the selection
        // ends up.
        scrollToSelected = true;
    }

    /// <summary>One press, from any of the callers: <see cref="Journal.ToggleIgnored"/> says
    /// what the row means now, and the shared words say it in the player's language.</summary>
    public static void Ignore(PortalEntry e)
    {
        // When ToggleIgnored returns false, no message is shown.
        if (!Journal.ToggleIgnored(e)) return;
        Plugin.Message(
            Destinations.IsUnnamed(e) ? Texts.T("ignored_unnamed")
                : Texts.T("ignored", Destinations.DisplayName(e.Name, Texts.T("unnamed"))));
    }

    /// <summary>F2 and the pencil: the list steps aside for the game's text box, and Update
    /// brings it back once the box closes.</summary>
    private static void Rename(int index)
    {
        if (index < 0 || index >= rows.Count || !TextInput.instance) return;
        Select(index, true);
        // The search box lets go of the keyboard before the rename box takes it.
        if (SearchFocused) searchField.DeactivateInputField();
        renaming = true;
        // The root is hidden rather than closed, so source and state survive. Update shows the
        // root again once the text box is gone.
        root.SetActive(false);
        PairRename.OpenFor(rows[index]);
    }

    private static void ToggleFavorite(int index)
    {
        if (index < 0 || index >= rows.Count) return;
        Journal.ToggleFavorite(rows[index].Key);
        Refresh();
        scrollToSelected = true;
    }

    private static void TravelTo(int index)
    {
        if (index < 0 || index >= rows.Count || !source) return;
        PortalEntry dest = rows[index];
        // source is copied first because Close sets it to null before the travel call.
        TeleportWorld portal = source;
        Close();
        Travel.Go(portal, dest);
    }

    ////// the button to the pin map ////////

    /// The map view needs a world with a map.
    private static bool MapAvailable => !Game.m_noMap && Minimap.instance;

    private static void SwitchToMap()
    {
        if (!MapAvailable || !source) return;
        // The portal and the filter are taken before Close clears source, and are handed to the
        // map picker.
        TeleportWorld portal = source; string filter = search;
        Close();
        Journal.LastViewMap = true;
        MapPicker.Open(portal, filter);
    }

    ////// keyboard ////////

    /// <summary>Focus and caret settle a few frames later, so the caret is put at the end for
    /// the next few frames.</summary>
    private static void FocusSearch()
    {
        if (!searchField) return;
        searchField.ActivateInputField();
        caretToEnd = 4;
    }

    private static void ListenToTyping(bool on)
    {
        Keyboard keyboard = Keyboard.current;
        if (keyboard == null) return;
        // Removing first means a repeated Open never subscribes twice; when on is false, this
        // removal is all that happens.
        keyboard.onTextInput -= OnTextInput;
        if (on) keyboard.onTextInput += OnTextInput;
    }

    /// <summary>Characters typed while the list has the keyboard wait here for the search box.</summary>
    private static void OnTextInput(char character)
    {
        // Only while the list, not the search box, holds the keyboard, and only after the opening
        // keys are released. Control characters such as Enter or Backspace are left to their own
        // handlers.
        if (IsOpen && !renaming && keysReleased && !SearchFocused && !char.IsControl(character))
            typed.Append(character);
    }

    /// <summary>Every frame of the open window runs here.</summary>
    public static void Update()
    {
        // A destroyed portal still counts as set here, so that the window closes below.
        if (source is null) return;
        Player player = Player.m_localPlayer;
        // The window closes on death, on teleport, when the portal's network object is gone, or
        // more than 6 m away.
        if (!root || !player || player.IsDead() || player.IsTeleporting() || !source.m_nview
            || !source.m_nview.IsValid() || Vector3.Distance(player.transform.position, source.transform.position) > CloseDistance)
        {
            Close();
            return;
        }

        if (renaming)
        {
            // The game's text box is up while a rename is open; the list returns when it goes.
            if (TextInput.instance && TextInput.instance.m_panel
                && TextInput.instance.m_panel.gameObject.activeSelf) return;
            renaming = false;
            // openFrame is reset so the key that closed the rename box does not also act on the
            // list.
            openFrame = Time.frameCount;
            root.SetActive(true);
            scrollToSelected = true;
        }

        // The list is rebuilt every frame, so favourites, ignores and renames made elsewhere show
        // up at once.
        Refresh();
        HandleInput();
        // HandleInput can close the window (Tab switching to the map); the tail of this method
        // belongs to an open one.
        if (source) Render();
    }

    private static void HandleInput()
    {
        // Checked before the frame guard below, so release is noticed even during the opening
        // frames.
        if (!keysReleased && !Ui.AnyKeyHeld) keysReleased = true;
        // The key that opened the window must not act on it as well.
        if (Time.frameCount <= openFrame + 1) return;

        // Once, as soon as the keys that opened the window are let go.
        if (focusSearchWhenFree && keysReleased)
        {
            focusSearchWhenFree = false;
            FocusSearch();
        }

        bool searching = SearchFocused;
        if (caretToEnd > 0 && searching)
        {
            caretToEnd--;
            // The caret is forced to the end while caretToEnd counts down, because the field
            // settles its caret a few frames after focus.
            searchField.stringPosition = searchField.text.Length;
        }
        // While the box is not taking keys, UI selection is dropped, so arrows and Enter go to the
        // list rather than a focused button.
        if (!searching) Ui.Deselect();

        // Type to search: characters typed on the list go into the search box, which then
        // takes the keyboard.
        if (typed.Length > 0)
        {
            if (!searching && searchField && searchField.gameObject.activeInHierarchy)
            {
                // Buffered characters are appended to the current search. Setting text raises
                // onValueChanged, which refilters through OnSearch.
                searchField.text = search + typed;
                FocusSearch();
            }
            typed.Clear();
        }

        if (ZInput.GetKeyDown(KeyCode.Escape) || Pad.Down("JoyButtonB"))
        {
            // Escape first clears a non-empty search; only an empty search, or a window without a
            // search box, closes on Escape.
            if (search.Length == 0 || !searchField) Close();
            else
            {
                searchField.text = "";
                // On the pad, focusing the box pulls up the game's keyboard.
                if (!Pad.Active) FocusSearch();
            }
            return;
        }

        bool shift = ZInput.GetKey(KeyCode.LeftShift) || ZInput.GetKey(KeyCode.RightShift);
        // Shift+Tab is left alone; only a plain Tab opens the map.
        if (Pad.Down("JoyMap") || (ZInput.GetKeyDown(KeyCode.Tab) && !shift))
        {
            SwitchToMap();
            return;
        }

        // Up and Down move one row, Page Up and Page Down and the triggers a page.
        int step = 0;
        bool up = ZInput.GetKeyDown(KeyCode.UpArrow);
        if (Pad.Down("JoyDPadUp") || Pad.Down("JoyLStickUp") || up) step--;
        if (Pad.Down("JoyDPadDown") || Pad.Down("JoyLStickDown") || ZInput.GetKeyDown(KeyCode.DownArrow)) step++;
        if (Pad.Down("JoyLTrigger") || ZInput.GetKeyDown(KeyCode.PageUp)) step -= PageRows;
        if (Pad.Down("JoyRTrigger") || ZInput.GetKeyDown(KeyCode.PageDown)) step += PageRows;
        // Up from the top row goes back to the search box.
        if (up && !searching && selected <= 0) { FocusSearch(); return; }
        if (step != 0)
        {
            mouseSelects = false;
            // Moving through rows takes the keyboard away from the search box, so later keys act
            // on the list.
            if (searching) searchField.DeactivateInputField();
            Select(Destinations.Step(selected, step, rows.Count), true);
        }

        // While searching, Left and Right stay in the text; the bumpers and D-pad still switch
        // tabs.
        if (Pad.Down("JoyLBumper") || Pad.Down("JoyDPadLeft") || (!searching && ZInput.GetKeyDown(KeyCode.LeftArrow)))
            StepTab(-1);
        if (Pad.Down("JoyRBumper") || Pad.Down("JoyDPadRight") || (!searching && ZInput.GetKeyDown(KeyCode.RightArrow)))
            StepTab(1);
        if (Pad.Down("JoyButtonX")) ToggleSort();
        if (Pad.Down("JoyButtonY") || ZInput.GetKeyDown(KeyCode.Insert)) ToggleFavorite(selected);
        if (Pad.Down("JoyRStick") || (!searching && ZInput.GetKeyDown(KeyCode.Delete)))
            ToggleIgnored(selected);
        if (ZInput.GetKeyDown(KeyCode.F2))
        {
            Rename(selected);
            return;
        }

        if (Pad.Down("JoyButtonA") || ZInput.GetKeyDown(KeyCode.Return) || ZInput.GetKeyDown(KeyCode.KeypadEnter))
        {
            TravelTo(selected);
            return;
        }

        Wheel();

        // A mouse that moves hands the selection back to the pointer.
        Vector3 mouse = ZInput.pointerPosition;
        // The pointer must move more than 2 pixels (4 squared) before it takes the selection back,
        // which ignores jitter.
        if ((mouse - lastMouse).sqrMagnitude > 4f) mouseSelects = true;
        lastMouse = mouse;
    }

    private static void Wheel()
    {
        // One row for a notch. InputSystem's y is in hundreds one day and raw notches the
        // next, so both are accepted.
        float raw = Mouse.current?.scroll.ReadValue().y ?? 0;
        if (raw == 0) return;
        // Large values are treated as 120 per notch: 240 gives 2 rows and −120 gives −1. Small
        // values are taken as notches.
        float lines = Mathf.Abs(raw) >= 10 ? raw / 120f : raw;
        // The furthest scroll is the content height minus the viewport height, or 0 when the rows
        // all fit.
        float max = Mathf.Max(0, content.sizeDelta.y - viewport.rect.height);
        content.anchoredPosition = new Vector2(0, Mathf.Clamp(
            content.anchoredPosition.y - lines * WheelRows * rowPitch, 0, max));
        scroll.velocity = Vector2.zero;
    }

    ////// drawing ////////

    private static void Render()
    {
        bool pad = Pad.Active;
        Atlas a = Journal.Current;
        if (a == null) return;
        // zdo can be null; the header then shows the unnamed wording.
        ZDO zdo = source.m_nview.GetZDO();

        Ui.SetHeader(title, Texts.T("title"));
        Set(from, Texts.T("from", Destinations.DisplayName(zdo != null ? PortalWorld.Tag(zdo) : "", Texts.T("unnamed"))));
        if (searchField && searchField.placeholder is TMP_Text ph) Set(ph, Texts.T("search"));

        tabAll.interactable = tab != ListTab.All;
        tabFavorites.interactable = tab != ListTab.Favorites;
        tabIgnored.interactable = tab != ListTab.Ignored;
        // The pad's tab keys: drawn beside the words themselves, so the label grows to match.
        Ui.SetLabels(new Component[] { tabAll, tabFavorites, tabIgnored },
            new[]
            {
                (pad ? Pad.Glyph("JoyLBumper") + " " : "") + Texts.T("tab_all") + " (" + RowsOf(ListTab.All) + ")",
                Texts.T("tab_favorites") + " (" + RowsOf(ListTab.Favorites) + ")",
                Texts.T("tab_ignored") + " (" + RowsOf(ListTab.Ignored) + ")" + (pad ? " " + Pad.Glyph("JoyRBumper") : ""),
            });

        // All three sort labels are passed along, so the button fits the longest of them.
        string sort = pad ? Pad.Glyph("JoyButtonX") + " " : "";
        string[] sortLabels =
        {
            sort + Texts.T("sort_name"), sort + Texts.T("sort_nearest"), sort + Texts.T("sort_farthest"),
        };
        Ui.SetLabel(sortButton, sortLabels[(int)Plugin.SortBy.Value], sortLabels);
        mapButton.gameObject.SetActive(MapAvailable);
        string map = pad ? Pad.Glyph("JoyMap") + " " + Texts.T("map_view") : Texts.T("map_view") + " (Tab)";
        string close = pad ? Pad.Glyph("JoyButtonB") + " " + Texts.T("close") : Texts.T("close") + " (Esc)";
        Ui.SetLabel(mapButton, map, new[] { map });
        Ui.SetLabel(closeButton, close, new[] { close });

        string known = Texts.T("known", a.KnownCount.ToString());
        if (hidden > 0) known += "   ·   " + Texts.T("hidden", hidden.ToString());
        Set(footer, known + "\n" + Texts.T("learn_more"));
        // On the pad the hints show its glyphs instead of key names.
        Set(hints, pad
            ? Pad.Hint(Pad.Glyph("JoyDPadUp") + Pad.Glyph("JoyDPadDown"), Texts.T("select")) + "     "
                + Pad.Hint(Pad.Glyph("JoyButtonA"), Texts.T("travel")) + "     "
                + Pad.Hint(Pad.Glyph("JoyButtonY"), Texts.T("favorite")) + "     "
                + Pad.Hint(Pad.Glyph("JoyRStick"), Texts.T("ignore"))
            : SearchFocused
                ? Pad.Hint("Enter", Texts.T("travel")) + "     "
                    + Pad.Hint("↑↓", Texts.T("select")) + "     "
                    + Pad.Hint("Ins", Texts.T("favorite")) + "     "
                    + Pad.Hint("F2", Texts.T("rename"))
            : Pad.Hint("Enter", Texts.T("travel")) + "     "
                + Pad.Hint("←→", Texts.T("tabs")) + "     "
                + Pad.Hint("Ins", Texts.T("favorite")) + "     "
                + Pad.Hint("Del", Texts.T("ignore")) + "     "
                + Pad.Hint("F2", Texts.T("rename")));

        while (pool.Count < rows.Count) pool.Add(NewRow(pool.Count));
        Player player = Player.m_localPlayer;
        Vector3 here = player ? player.transform.position : Vector3.zero;
        for (int i = 0; i < pool.Count; i++)
        {
            Row row = pool[i];
            bool shown = i < rows.Count;
            if (row.Go.activeSelf != shown) row.Go.SetActive(shown);
            if (!shown) continue;

            PortalEntry entry = rows[i];
            Set(row.Name, Destinations.DisplayName(entry.Name, Texts.T("unnamed")));
            int meters = Mathf.RoundToInt(Vector3.Distance(here, entry.Position));
            // Distances of 1000 m or more are shown in km with one decimal: 1534 m becomes "1.5
            // km"; 999 m stays "999 m".
            Set(row.Distance, meters >= 1000 ? (meters / 1000f).ToString("0.0") + " km" : meters + " m");
            if (row.Icon && portalIcon && row.Icon.sprite != portalIcon) row.Icon.sprite = portalIcon;

            bool starred = Journal.IsFavorite(entry.Key);
            bool selectedRow = i == selected;
            row.Star.sprite = starred ? Ui.Star : Ui.StarOutline;
            row.Star.color = selectedRow ? Color.white : starred ? Ui.Orange : new Color(Ui.Dim.r, Ui.Dim.g, Ui.Dim.b, 0.7f);
            row.Distance.color = selectedRow ? Color.white : Ui.Dim;
            // The crossed-out sign shows on the selected row, and on every row of the Ignored tab.
            bool ignoredTab = tab == ListTab.Ignored;
            row.Ignore.gameObject.SetActive(selectedRow || ignoredTab);
            row.Ignore.color = ignoredTab ? Ui.Orange : selectedRow ? Color.white : Ui.Dim;
            // The rename pencil shows on the selected row, and only with the mouse.
            bool showRename = selectedRow && !pad;
            if (row.Rename.gameObject.activeSelf != showRename) row.Rename.gameObject.SetActive(showRename);
            if (row.Selected && row.Selected.activeSelf != selectedRow) row.Selected.SetActive(selectedRow);
            HoverLook(row, !pad);
        }

        // Height is n pitches minus the gap after the last row. With 3 rows, height 34 and pitch
        // 38: 3 × 38 − 4 = 110. With no rows: max(0, −4) = 0.
        content.sizeDelta = new Vector2(0, Mathf.Max(0, rows.Count * rowPitch - (rowPitch - rowHeight)));
        empty.gameObject.SetActive(rows.Count == 0);
        if (rows.Count == 0) Set(empty, EmptyText());

        if (scrollToSelected)
        {
            scrollToSelected = false;
            // Layout is flushed first so viewport.rect.height is current after a show, a resize or
            // a row-count change.
            Canvas.ForceUpdateCanvases();
            float y = Destinations.ScrollTo(selected, rowPitch, rowHeight, viewport.rect.height,
                content.anchoredPosition.y);
            // The scroll target is kept between 0 and the furthest the content can scroll.
            content.anchoredPosition = new Vector2(0, Mathf.Clamp(y, 0, Mathf.Max(0, content.sizeDelta.y - viewport.rect.height)));
            scroll.velocity = Vector2.zero;
        }
    }

    /// <summary>The hover highlight: on with the mouse, off on the pad.</summary>
    private static void HoverLook(Row row, bool on)
    {
        // Colours are rewritten only when the mode changes, not every frame.
        if (!row.Button || row.HoverOff == !on) return;
        row.HoverOff = !on;
        ColorBlock colors = row.Colors;
        SpriteState sprites = row.Sprites;
        if (!on)
        {
            // With the highlight equal to normal, a pointer parked over a row shows nothing while
            // the pad drives the list.
            colors.highlightedColor = colors.normalColor;
            sprites.highlightedSprite = null;
        }
        row.Button.colors = colors;
        row.Button.spriteState = sprites;
    }

    /// The other tab's total without switching over to it — the header counts all of them.
    private static int RowsOf(ListTab t)
    {
        // The current tab reuses rows; the others are recomputed each call, which happens every
        // frame through Render.
        return t == tab ? rows.Count : PortalWorld.DestinationsFrom(PortalWorld.PositionOf(source), t, search, out _).Count;
    }

    /// <summary>Writes the text only when it changed.</summary>
    private static void Set(TMP_Text text, string value)
    {
        if (text && text.text != value) text.text = value;
    }

    private static string EmptyText()
    {
        // Empty favourites and ignored tabs get their own wording only with no search. A search,
        // then any hidden rows, explain the empty list before the plain fallback.
        if (tab == ListTab.Favorites && search.Length == 0) return Texts.T("empty_favorites");
        if (tab == ListTab.Ignored && search.Length == 0) return Texts.T("empty_ignored");
        if (search.Length > 0) return Texts.T("empty_search");
        if (hidden > 0) return Texts.T("empty_hidden");
        return Texts.T("empty_none");
    }
}
