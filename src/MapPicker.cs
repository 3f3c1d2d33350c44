/*
 * Picks a destination by clicking the map.
 *
 * Every portal that can be reached from the one in use gets a badge on the large map, which zooms
 * out to fit the nearest of them in the part not covered by the bar. Hovering a badge names it and
 * shows the distance; clicking travels. A search narrows the badges and brings the matches into view.
 */

using System.Collections.Generic;
using System.Text;
using HarmonyLib;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using GUIFramework;
using UnityEngine.InputSystem;

namespace ClientPortals
{
    internal static class MapPicker
    {
        private const float BadgeSize = 34f;
        private const float HoverRadius = 26f;
        private const float CloseDistance = 6f;

        private static TeleportWorld source;
        private static int openFrame;

        private static RectTransform badgeRoot;
        private static RectTransform namesRoot;
        private static RectTransform label;
        private static RectTransform bar;
        private static TMP_Text labelText;
        private static TMP_Text hintText;
        private static TMP_Text keysText;
        private static Button listButton;
        private static Toggle onlyPortalsToggle;
        private static Toggle namesToggle;
        private static TMP_Text nameTemplate;
        private static bool[] savedPinFilter;

        /// <summary>True while the map is busy choosing a portal, so that nothing else treats the
        /// keys and the scroll wheel as theirs.</summary>
        public static bool IsOpen => source;

        /// <summary>The search box is being typed into, so that the keys on it are not things to press.</summary>
        public static bool SearchFocused => IsOpen && searchField && searchField.isFocused;

        /// <summary>Whether the bar's own controls are to be kept away from the pointer.</summary>
        public static bool BlocksInput => IsOpen && !Pad.Active;


        //  Opening, closing
        //
        //  The badges, the labels and the bar are built once for each map, and the picker only
        //  shows and hides them.

        /// <param name="filter">Seeds the search, so the picker can carry on from where the list window left off.</param>
        public static void Open(TeleportWorld portal, string filter = "")
        {
            Minimap map = Minimap.instance;
            if (!map) return;
            if (builtFor != map || !badgeRoot) Build(map);

            source = portal;
            openFrame = Time.frameCount;
            cycleIndex = -1;
            backToList = false;
            search = filter ?? "";
            if (searchField) searchField.SetTextWithoutNotify(search);

            map.SetMapMode(Minimap.MapMode.Large);
            map.inputDelay = 0.5f;
            map.m_mapOffset = Vector3.zero;

            // The zoom is recorded after the fit and before any search zoom, so clearing the
            // search goes back to the fitted view.
            ZoomToFit(map, portal);
            openZoom = map.LargeZoom;
            if (search.Trim().Length > 0) ZoomToMatches(map);

            Show(true);
            SetAsideMapControls(map, true);
            HidePins(map, Plugin.OnlyPortals.Value);
            if (onlyPortalsToggle) onlyPortalsToggle.SetIsOnWithoutNotify(Plugin.OnlyPortals.Value);
            if (namesToggle) namesToggle.SetIsOnWithoutNotify(Plugin.ShowNames.Value);

            keysReleased = false;
            // The box is focused only once no key is held, and never with the pad.
            focusSearchWhenFree = !Pad.Active && searchField;
            typed.Clear();
            ListenToTyping(true);
        }


        //  Typed into, without the box

        private static void ListenToTyping(bool on)
        {
            Keyboard keyboard = Keyboard.current;
            if (keyboard == null) return;
            // Removed before adding, so opening twice never subscribes twice.
            keyboard.onTextInput -= OnTextInput;
            if (on) keyboard.onTextInput += OnTextInput;
        }

        /// <summary>
        /// Letters typed while the search box is not focused are kept, and put into the box on
        /// the next frame.
        /// </summary>
        private static void OnTextInput(char c)
        {
            // Letters are kept only once the opening keys are released, and control characters
            // never.
            if (IsOpen && keysReleased && !SearchFocused && !char.IsControl(c)) typed.Append(c);
        }


        public static void Close()
        {
            // A portal destroyed while picking still closes the picker.
            if (source is null) return;
            // source is cleared first, so IsOpen is false for the rest of the closing.
            source = null;
            focusSearchWhenFree = false;
            ListenToTyping(false);
            Show(false);
            SetAsideMapControls(Minimap.instance, false);
            HidePins(Minimap.instance, false);
            if (Minimap.instance && Minimap.instance.m_mode == Minimap.MapMode.Large)
                Minimap.instance.SetMapMode(Minimap.MapMode.Small);
        }


        private static void SwitchToList()
        {
            // Close clears source, so the portal is copied before closing.
            TeleportWorld portal = source;
            string filter = search;
            Close();
            Journal.LastViewMap = false;
            ListWindow.Open(portal, filter, false, true);
        }


        private static void Show(bool on)
        {
            if (badgeRoot) badgeRoot.gameObject.SetActive(on);
            if (namesRoot) namesRoot.gameObject.SetActive(on);
            if (bar) bar.gameObject.SetActive(on);
            // The label is always hidden here; Render shows it again for a hovered badge.
            if (label) label.gameObject.SetActive(false);
            if (!on && searchField) searchField.DeactivateInputField();
            hovered = -1;
        }


        //  Under the map
        //
        //  Made once for each minimap: the badges and names under its large pin layer, the
        //  label and the bar under the large map's root.

        private static void Build(Minimap map)
        {
            builtFor = map;
            markers.Clear();
            portalIcon = Ui.PortalIcon();

            namesRoot = Ui.Stretch(Ui.Rect("ClientPortals Names", map.m_pinRootLarge));
            // The badge root is made last, so badges draw over the names.
            namesRoot.SetAsLastSibling();
            badgeRoot = Ui.Stretch(Ui.Rect("ClientPortals Badges", map.m_pinRootLarge));
            badgeRoot.SetAsLastSibling();

            //  The game's own pin label, to take the names after.
            nameTemplate = map.m_pinNamePrefab ? map.m_pinNamePrefab.GetComponentInChildren<TMP_Text>(true) : null;

            Transform content = map.m_largeRoot.transform;
            label = Ui.Rect("ClientPortals Label", content);
            label.pivot = new Vector2(0.5f, 0f);
            Image plate = label.gameObject.AddComponent<Image>();
            plate.sprite = Ui.Sprite("button_small") ?? Ui.Sprite("text_field");
            plate.type = Image.Type.Sliced;
            plate.color = plate.sprite ? new Color(0.15f, 0.12f, 0.09f, 0.95f) : new Color(0f, 0f, 0f, 0.75f);
            plate.raycastTarget = false;
            labelText = Ui.Body(Ui.Stretch(Ui.Rect("Text", label), 12f, 4f, 12f, 4f), 20f, Color.white, TextAlignmentOptions.Center);
            labelText.textWrappingMode = TextWrappingModes.NoWrap;
            labelText.overflowMode = TextOverflowModes.Overflow;
            HorizontalLayoutGroup pad = label.gameObject.AddComponent<HorizontalLayoutGroup>();
            pad.padding = new RectOffset(14, 14, 6, 6);
            pad.childControlWidth = pad.childControlHeight = true;
            //  The plate hugs what is on it.
            label.gameObject.AddComponent<ContentSizeFitter>().horizontalFit = ContentSizeFitter.FitMode.PreferredSize;
            label.GetComponent<ContentSizeFitter>().verticalFit = ContentSizeFitter.FitMode.PreferredSize;

            bar = Ui.Rect("ClientPortals Bar", content);
            bar.anchorMax = bar.anchorMin = new Vector2(0.5f, 1f);
            bar.pivot = new Vector2(0.5f, 1f);
            bar.anchoredPosition = new Vector2(0f, AboveTheLegend);
            bar.sizeDelta = new Vector2(BarWidth, BarHeight);
            Ui.Panel(bar, true);

            hintText = Ui.Body(Ui.Place(Ui.Rect("Hint", bar), BarSide, 10f, BarWidth - 2 * BarSide, 40f), 22f, Ui.Orange, TextAlignmentOptions.MidlineLeft);
            hintText.textWrappingMode = TextWrappingModes.NoWrap;
            Ui.Fit(hintText, 14f);
            keysText = Ui.Body(Ui.Place(Ui.Rect("Keys", bar), BarSide, 107f, BarWidth - 2 * BarSide, 36f), 18f, Color.white, TextAlignmentOptions.Center);
            keysText.textWrappingMode = TextWrappingModes.NoWrap;
            Ui.Fit(keysText, 12f);

            listButton = Ui.Button(bar, "ListView", SwitchToList);
            Ui.Place((RectTransform)listButton.transform, ListX, 58f, ListButtonWidth, 44f);

            searchField = Ui.InputField(bar);
            if (searchField)
            {
                Ui.Place((RectTransform)searchField.transform, BarSide, 58f, 686f, 44f);
                searchField.onValueChanged.AddListener(OnSearch);
            }

            onlyPortalsToggle = BarToggle(map, "OnlyPortals", on =>
            {
                Plugin.OnlyPortals.Value = on;
                if (IsOpen) HidePins(Minimap.instance, on);
            });
            namesToggle = BarToggle(map, "PortalNames", on => Plugin.ShowNames.Value = on);

            toggleLabels = null;

            Show(false);
        }

        private static Marker NewMarker()
        {
            RectTransform rt = Ui.Rect("Portal", badgeRoot);
            rt.anchorMin = rt.anchorMax = Vector2.zero;
            rt.pivot = new Vector2(0.5f, 0.5f);
            Marker mark = new Marker { Rt = rt, Fill = rt.gameObject.AddComponent<Image>() };
            mark.Fill.sprite = Ui.Badge;
            mark.Fill.raycastTarget = false;
            mark.Ring = Ui.Stretch(Ui.Rect("Ring", rt)).gameObject.AddComponent<Image>();
            mark.Ring.raycastTarget = false;
            mark.Icon = Ui.Stretch(Ui.Rect("Icon", rt), 5f, 5f, 5f, 5f).gameObject.AddComponent<Image>();
            mark.Icon.sprite = portalIcon;
            mark.Icon.preserveAspect = true;
            mark.Icon.raycastTarget = false;
            if (!portalIcon) mark.Icon.enabled = false;
            mark.Name = NewName();
            return mark;
        }

        /// <summary>
        /// A copy of the game's own pin label when there is one to take after, and a TMP made
        /// here otherwise.
        /// </summary>
        private static TMP_Text NewName()
        {
            TMP_Text text;
            if (nameTemplate)
            {
                text = Object.Instantiate(nameTemplate.gameObject, namesRoot, false).GetComponent<TMP_Text>();
                text.name = "Name";
                // The copy loses its Localize components, so the names put on it are not
                // translated over.
                foreach (Localize localize in text.GetComponentsInChildren<Localize>(true)) Object.DestroyImmediate(localize);
            }
            else
            {
                text = Ui.Body(Ui.Rect("Name", namesRoot), 16f, Color.white, TextAlignmentOptions.Top);
            }
            RectTransform rt = text.rectTransform;
            rt.anchorMin = rt.anchorMax = Vector2.zero;
            rt.pivot = new Vector2(0.5f, 1f);
            text.alignment = TextAlignmentOptions.Top;
            text.textWrappingMode = TextWrappingModes.NoWrap;
            text.overflowMode = TextOverflowModes.Overflow;
            text.raycastTarget = false;
            text.text = "";
            text.gameObject.SetActive(false);
            return text;
        }

        private static Toggle BarToggle(Minimap map, string name, UnityEngine.Events.UnityAction<bool> changed)
        {
            // The toggles are clones of the map's public position toggle. Without it they are
            // null, and every use checks for that.
            if (!map.m_publicPosition) return null;
            Toggle toggle = Ui.Clone(map.m_publicPosition.gameObject, bar, name).GetComponent<Toggle>();
            RectTransform rt = (RectTransform)toggle.transform;
            rt.anchorMin = rt.anchorMax = new Vector2(0f, 1f);
            rt.pivot = new Vector2(0.5f, 0.5f);
            if (toggle.graphic is Image box)
            {
                box.sprite = Ui.Check;
                box.color = Ui.Orange;
                box.preserveAspect = true;
            }
            TMP_Text legend = toggle.GetComponentInChildren<TMP_Text>(true);
            if (legend)
            {
                RectTransform lrt = legend.rectTransform;
                lrt.anchorMin = lrt.anchorMax = new Vector2(0f, 0.5f);
                lrt.pivot = new Vector2(1f, 0.5f);
                lrt.anchoredPosition = new Vector2(-8f, 0f);
                legend.alignment = TextAlignmentOptions.MidlineRight;
                legend.textWrappingMode = TextWrappingModes.NoWrap;
                legend.enableAutoSizing = false;
                legend.fontSize = 18f;
            }
            toggle.onValueChanged.AddListener(changed);
            return toggle;
        }

        /// <summary>
        /// Lays the two toggles out from the right edge of the bar, each as wide as the longer of
        /// its labels, and gives the hint what is left of the first row.
        /// </summary>
        private static void LayoutToggles(bool pad)
        {
            string keyOnly = Pad.Glyph("JoyButtonX") + " " + Texts.T("only_portals");
            string keyNames = Pad.Glyph(NamesButton) + " " + Texts.T("portal_names");
            string showOnly = pad ? keyOnly : Texts.T("only_portals");
            string showNames = pad ? keyNames : Texts.T("portal_names");
            // The labels are laid out again only when their words change, such as on switching
            // between pad and keyboard.
            if (toggleLabels == showOnly + "\n" + showNames) return;
            toggleLabels = showOnly + "\n" + showNames;

            Toggle[] toggles = { onlyPortalsToggle, namesToggle };
            string[] shown = { showOnly, showNames };
            string[] widest = { keyOnly, keyNames };
            float right = BarWidth - BarSide;
            // From right to left, starting with the names toggle at the bar's right edge, each
            // toggle moving `right` further left.
            for (int i = 1; i >= 0; i--)
            {
                TMP_Text text = toggles[i] ? toggles[i].GetComponentInChildren<TMP_Text>(true) : null;
                if (!text) continue;
                text.text = shown[i];
                // As wide as the pad version of the label, so the toggles do not move when the
                // glyph appears or goes.
                float width = Mathf.Max(text.GetPreferredValues(shown[i]).x, text.GetPreferredValues(widest[i]).x);
                text.rectTransform.sizeDelta = new Vector2(width, 30f);
                ((RectTransform)toggles[i].transform).anchoredPosition = new Vector2(right - BoxHalf(toggles[i]), -30f);
                right -= BoxHalf(toggles[i]) + ToggleHalf(toggles[i]) + ToggleGap + width + TogglesApart;
            }

            //  The hint takes what is left of the first row, but never less than 100.
            RectTransform htrt = hintText.rectTransform;
            // TogglesApart is added back because the loop took one gap too many after the last
            // toggle; BarSide is the hint's left inset and 24 a margin.
            htrt.sizeDelta = new Vector2(Mathf.Max(100f, right + TogglesApart - BarSide - 24f), htrt.sizeDelta.y);
        }

        //  Half a toggle's width, and half of its box's or its own, whichever is wider.
        private static float ToggleHalf(Toggle toggle) => ((RectTransform)toggle.transform).rect.width / 2f;
        private static float BoxHalf(Toggle toggle) => toggle.targetGraphic ? Mathf.Max(toggle.targetGraphic.rectTransform.rect.width / 2f, ToggleHalf(toggle)) : ToggleHalf(toggle);


        //  Every frame

        public static void Update()
        {
            if (source is null) return;
            Player player = Player.m_localPlayer;
            Minimap map = Minimap.instance;

            if (!map || map.m_mode != Minimap.MapMode.Large)
            {
                // The map left large mode by some other means. Close is not used because it would
                // set the mode again; source is copied first so the list can still reopen on it.
                TeleportWorld portal = source;
                source = null;
                ListenToTyping(false);
                Show(false);
                SetAsideMapControls(map, false);
                HidePins(map, false);
                if (backToList && portal)
                {
                    Journal.LastViewMap = false;
                    ListWindow.Open(portal, search, false, true);
                }
                return;
            }
            // Walking more than CloseDistance from the portal, dying, teleporting or losing the
            // portal's network view ends the picking.
            if (!player || player.IsDead() || player.IsTeleporting() || !source.m_nview || !source.m_nview.IsValid()
                || Vector3.Distance(player.transform.position, source.transform.position) > CloseDistance)
            {
                Close();
                return;
            }

            Layout(map);
            Render();
            if (!keysReleased && !Ui.AnyKeyHeld) keysReleased = true;
            // Runs for the opening frame and the one after it. Layout and Render still run, but no
            // key acts yet.
            if (Time.frameCount <= openFrame + 1) return;   //  Whatever the picker was opened with is still down.
            if (focusSearchWhenFree && keysReleased) { focusSearchWhenFree = false; FocusSearch(); }
            if (typed.Length > 0)
            {
                if (!SearchFocused && searchField)
                {
                    searchField.text = search + typed;
                    FocusSearch();
                }
                typed.Clear();
            }
            //  For a few frames after the box is focused, the caret is kept at the end of its text.
            if (caretToEnd > 0 && SearchFocused)
            {
                caretToEnd--;
                // The box can move the caret itself on the frames after focusing, so it is put at
                // the end on each of them.
                searchField.stringPosition = searchField.text.Length;
            }
            if (Pad.Active)
            {
                // Proportional to the zoom, so holding the button scales it steadily at about
                // double per second whatever the level.
                if (ZInput.GetButton("JoyMapZoomIn")) map.LargeZoom -= map.LargeZoom * Time.deltaTime * 2f;
                if (ZInput.GetButton("JoyMapZoomOut")) map.LargeZoom += map.LargeZoom * Time.deltaTime * 2f;
            }
            if (BlocksInput)
            {
                if (ZInput.GetKeyDown(KeyCode.Tab, true)) { SwitchToList(); return; }
                if (ZInput.GetKeyDown(KeyCode.Escape, true))
                {
                    // The first Esc clears a search and the second closes.
                    if (search.Length == 0 || !searchField) Close();
                    else { searchField.text = ""; FocusSearch(); }
                    return;
                }
                // The wheel is clamped to ±0.05, so each frame changes the zoom by at most 10% of
                // itself.
                map.LargeZoom -= Mathf.Clamp(ZInput.GetMouseScrollWheel(), -0.05f, 0.05f) * map.LargeZoom * 2f;
            }

            //  Return in the search box: the box may already have let go of the focus by now, so
            //  having had it the frame before counts too.
            bool confirmed = ZInput.GetKeyDown(KeyCode.Return, true) || ZInput.GetKeyDown(KeyCode.KeypadEnter, true);
            // && binds tighter than ||, so this means focused now, or focused last frame and
            // Return pressed this frame.
            bool resolveSearch = SearchFocused || searchWasFocused && confirmed;
            searchWasFocused = SearchFocused;
            if (resolveSearch)
            {
                if (confirmed) searchField.DeactivateInputField();
                //  One match travels there; several open the list with them.
                if (confirmed && search.Trim().Length > 0)
                {
                    List<PortalEntry> list = PortalWorld.DestinationsFrom(PortalWorld.PositionOf(source), ListTab.All, search, out _);
                    TeleportWorld portal = source;
                    // With no match nothing happens and the picker stays open.
                    if (list.Count == 1) { Close(); Travel.Go(portal, list[0]); }
                    else if (list.Count > 1) { string filter = search; Close(); ListWindow.Open(portal, filter, true, true); }
                }
                return;
            }
            if (Pad.Down("JoyRBumper")) Cycle(map, player, +1);
            if (Pad.Down("JoyLBumper")) Cycle(map, player, -1);
            if (Pad.Down("JoyButtonX") && onlyPortalsToggle) onlyPortalsToggle.isOn = !onlyPortalsToggle.isOn;
            if (Pad.Down(NamesButton) && namesToggle) namesToggle.isOn = !namesToggle.isOn;
            // Everything below acts on a hovered badge.
            if (hovered < 0) return;
            if (Pad.Down("JoyButtonA")) TravelToHovered();
            else if (Pad.Down("JoyButtonY")) Journal.ToggleFavorite(markers[hovered].Entry.Key);
            else if (Pad.Down("JoyRStick")) ListWindow.Ignore(markers[hovered].Entry);
        }


        //  Pins

        /// <summary>
        /// Hides the game's own pins while only portals are wanted, and puts back the filter
        /// they had once they are wanted again.
        /// </summary>
        private static void HidePins(Minimap map, bool hide)
        {
            if (!map || map.m_visibleIconTypes == null) return;
            // The filter is saved only once. A second hide while already hidden would otherwise
            // save the all-false filter and put that back later.
            if (hide && savedPinFilter == null)
            {
                //  The filter as it was, to be put back as it was.
                savedPinFilter = (bool[])map.m_visibleIconTypes.Clone();
                for (int i = 0; i < map.m_visibleIconTypes.Length; i++) map.m_visibleIconTypes[i] = false;
            }
            else if (!hide && savedPinFilter != null)
            {
                // If the number of icon types has changed since saving, the saved filter is
                // dropped instead of copied over a differently sized array.
                if (savedPinFilter.Length == map.m_visibleIconTypes.Length) savedPinFilter.CopyTo(map.m_visibleIconTypes, 0);
                savedPinFilter = null;
            }
            else return;
            // Only reached when the filter actually changed, so the game redraws its pins only
            // then.
            map.m_pinUpdateRequired = true;
        }


        /// <summary>Puts every badge where its world position is, and picks the one under the pointer.</summary>
        private static void Layout(Minimap map)
        {
            Vector3 origin = PortalWorld.PositionOf(source);
            List<PortalEntry> list = PortalWorld.DestinationsFrom(origin, ListTab.All, search, out int hidden);
            matches = list.Count;
            while (markers.Count < list.Count + 1) markers.Add(NewMarker());

            Canvas canvas = map.m_mapImageLarge.canvas;
            // A screen space overlay canvas takes a null camera in RectTransformUtility; the other
            // modes need the canvas's camera.
            Camera cam = canvas && canvas.renderMode != RenderMode.ScreenSpaceOverlay ? canvas.worldCamera : null;
            // With the pad there is no pointer, so whatever badge is under the middle of the
            // screen counts as hovered.
            Vector2 pointer = Pad.Active ? new Vector2(Screen.width / 2f, Screen.height / 2f) : (Vector2)ZInput.pointerPosition;
            // HoverRadius is in canvas units. Screen distances are compared against it, so it is
            // scaled: at a scale factor of 1.5 it covers 39 pixels.
            float radius = HoverRadius * (canvas ? canvas.scaleFactor : 1f);
            hovered = -1;

            for (int i = 0; i < markers.Count; i++)
            {
                Marker mark = markers[i];
                Vector3 at;
                // The portal in use has no entry. It is drawn but never hovered, because only
                // markers with an entry are measured against the pointer.
                if (i == 0) { mark.Entry = null; at = origin; }
                else if (i <= list.Count) { mark.Entry = list[i - 1]; at = mark.Entry.Position; }
                else { mark.Visible = false; mark.Rt.gameObject.SetActive(false); continue; }

                mark.Visible = map.IsPointVisible(at, map.m_mapImageLarge);
                mark.Rt.gameObject.SetActive(mark.Visible);
                if (!mark.Visible) continue;

                map.WorldToMapPoint(at, out float x, out float y);
                mark.Rt.anchoredPosition = map.MapPointToLocalGuiPos(x, y, map.m_mapImageLarge);
                mark.Favorite = mark.Entry != null && Journal.IsFavorite(mark.Entry.Key);
                if (mark.Entry != null)
                {
                    float d = Vector2.Distance(pointer, RectTransformUtility.WorldToScreenPoint(cam, mark.Rt.position));
                    // The radius shrinks to each closer hit, so the nearest badge inside
                    // HoverRadius wins when badges overlap.
                    if (d < radius) { radius = d; hovered = i; }
                }
            }
        }


        private static void Render()
        {
            for (int i = 0; i < markers.Count; i++)
            {
                Marker mark = markers[i];
                if (!mark.Visible) continue;
                bool here = mark.Entry == null;
                bool hot = i == hovered;
                float size = BadgeSize * (here ? 1.15f : hot ? 1.35f : 1f);
                mark.Rt.sizeDelta = new Vector2(size, size);
                mark.Fill.color = here ? new Color(0.2f, 0.45f, 0.18f)
                    : hot ? new Color(0.16f, 0.32f, 0.55f)
                    : mark.Favorite ? new Color(0.75f, 0.47f, 0.1f) : new Color(0.16f, 0.12f, 0.08f, 0.95f);
                mark.Ring.sprite = hot ? Ui.RingThick : Ui.Ring;
                mark.Ring.color = here ? new Color(0.55f, 0.9f, 0.45f)
                    : hot ? new Color(0.55f, 0.8f, 1f)
                    : mark.Favorite ? new Color(1f, 0.85f, 0.52f) : new Color(0.83f, 0.64f, 0.31f);
                if (hot) mark.Rt.SetAsLastSibling();
            }
            PlaceNames();

            bool pad = Pad.Active;
            if (hovered >= 0)
            {
                Marker mark = markers[hovered];
                Player player = Player.m_localPlayer;
                int meters = player ? Mathf.RoundToInt(Vector3.Distance(player.transform.position, mark.Entry.Position)) : 0;
                // 1234 metres reads "1.2 km"; 999 reads "999 m".
                string distance = meters >= 1000 ? $"{meters / 1000f:0.0} km" : $"{meters} m";
                labelText.text = "<color=#FFA13C>" + Destinations.DisplayName(mark.Entry.Name, Texts.T("unnamed")) + "</color>"
                               + "  <color=#B8B8B8>" + distance + "</color>"
                               + (mark.Favorite ? "  <color=#FFD98A>★</color>" : "");
                label.gameObject.SetActive(true);
                PlaceLabel(mark);
                label.SetAsLastSibling();
            }
            else if (label.gameObject.activeSelf) label.gameObject.SetActive(false);

            //  Says so when nothing matches the search.
            Ui.SetHeader(hintText, search.Trim().Length > 0 && matches == 0 ? Texts.T("empty_search") : Texts.T("map_hint"));
            if (searchField && searchField.placeholder is TMP_Text placeholder && placeholder.text != Texts.T("search"))
                placeholder.text = Texts.T("search");
            LayoutToggles(pad);
            keysText.text = pad
                ? Pad.Hint(Pad.Glyph("JoyButtonA"), Texts.T("travel")) + "    " + Pad.Hint(Pad.Glyph("JoyButtonY"), Texts.T("favorite")) + "    " + Pad.Hint(Pad.Glyph("JoyRStick"), Texts.T("ignore"))
                  + "    " + Pad.Hint(Pad.Glyph("JoyLBumper") + Pad.Glyph("JoyRBumper"), Texts.T("next")) + "    " + Pad.Hint(Pad.Glyph("JoyButtonB"), Texts.T("cancel"))
                : Pad.Hint(Texts.T("click"), Texts.T("travel")) + "    " + Pad.Hint(Texts.T("right_click"), Texts.T("favorite")) + "    " + Pad.Hint(Texts.T("middle_click"), Texts.T("ignore")) + "    " + Pad.Hint("Esc", Texts.T("cancel"));
            //  The list button names the key that goes back to the list.
            string backToListAs = pad ? Pad.Glyph("JoyMap") + " " + Texts.T("list_view") : Texts.T("list_view") + " (Tab)";
            Ui.SetLabel(listButton, backToListAs, new[] { backToListAs });
            RectTransform listRt = (RectTransform)listButton.transform;
            float wantedListX = searchField ? ListX : ListXWithoutSearch;
            if (!Mathf.Approximately(listRt.anchoredPosition.x, wantedListX))
                listRt.anchoredPosition = new Vector2(wantedListX, listRt.anchoredPosition.y);
            bar.SetAsLastSibling();
        }

        private static void PlaceLabel(Marker mark)
        {
            Rect view = WorldRect(Minimap.instance.m_mapImageLarge.rectTransform);
            Rect barRect = WorldRect(bar);
            float gap = mark.Rt.rect.height * mark.Rt.lossyScale.y * 0.75f;
            float height = label.rect.height * label.lossyScale.y, width = label.rect.width * label.lossyScale.x;
            Vector3 pos = mark.Rt.position;
            // The Max keeps the range valid when the label is wider than the map; the label then
            // sits at its left edge.
            float x = Mathf.Clamp(pos.x, view.xMin + width / 2f, Mathf.Max(view.xMin + width / 2f, view.xMax - width / 2f));
            Rect above = new Rect(x - width / 2f, pos.y + gap, width, height);
            Rect below = new Rect(x - width / 2f, pos.y - gap - height, width, height);
            // The label goes below the badge only when above is blocked by the bar or the top edge
            // and below is clear. Otherwise it stays above, even if it overlaps.
            bool atTop = (above.Overlaps(barRect) || above.yMax > view.yMax) && !below.Overlaps(barRect);
            label.pivot = new Vector2(0.5f, atTop ? 1f : 0f);
            label.position = new Vector3(x, pos.y + (atTop ? -gap : gap), pos.z);
        }

        /// <summary>A RectTransform's extent in world space, corner to corner.</summary>
        private static Rect WorldRect(RectTransform rt)
        {
            Vector3[] corner = new Vector3[4];
            rt.GetWorldCorners(corner);
            // Corner 0 is the lower left and corner 2 the upper right, whatever the rotation of a
            // non-rotated rect.
            return Rect.MinMaxRect(corner[0].x, corner[0].y, corner[2].x, corner[2].y);
        }

        /// <summary>
        /// A RectTransform's extent in the badge root's own space, measured from its lower left
        /// corner, which is where the badges and the names are placed from.
        /// </summary>
        private static Rect BadgeRect(RectTransform rt)
        {
            Rect world = WorldRect(rt);
            Vector2 low = badgeRoot.InverseTransformPoint((Vector3)world.min);
            Vector2 high = badgeRoot.InverseTransformPoint((Vector3)world.max);
            Vector2 origin = badgeRoot.rect.min;
            // Badges are anchored at (0,0), the root's lower left, so positions are measured from
            // rect.min and not from the pivot.
            return Rect.MinMaxRect(low.x - origin.x, low.y - origin.y, high.x - origin.x, high.y - origin.y);
        }


        //  Names, where there is room
        //
        //  Names are only written under the badges where they fit inside the map and clear of
        //  the bar, the badges and each other. The hovered one has its label instead.

        private static void PlaceNames()
        {
            bool wanted = Plugin.ShowNames.Value;
            taken.Clear();
            nameOrder.Clear();
            Rect view = default;
            if (wanted)
            {
                view = BadgeRect(Minimap.instance.m_mapImageLarge.rectTransform);
                //  Nothing goes under the bar.
                taken.Add(BadgeRect(bar));
            }
            Player player = Player.m_localPlayer;
            Vector3 here = player ? player.transform.position : Vector3.zero;
            for (int i = 0; i < markers.Count; i++)
            {
                Marker mark = markers[i];
                // Badges are pivoted at their centre, so their box starts half a size down and
                // left of the anchored position.
                if (wanted && mark.Visible) taken.Add(new Rect(mark.Rt.anchoredPosition - mark.Rt.sizeDelta / 2f, mark.Rt.sizeDelta));
                if (wanted && mark.Visible && mark.Entry != null && i != hovered) nameOrder.Add(i);
                else if (mark.Name.gameObject.activeSelf) mark.Name.gameObject.SetActive(false);
            }
            if (!wanted) return;

            //  Favourites first, then the nearest.
            nameOrder.Sort((a, b) =>
            {
                // Favourites sort ahead of the rest, so their names are the ones placed first when
                // there is no room for all.
                if (markers[a].Favorite != markers[b].Favorite) return markers[a].Favorite ? -1 : 1;
                return Utils.DistanceXZ(here, markers[a].Entry.Position).CompareTo(Utils.DistanceXZ(here, markers[b].Entry.Position));
            });
            foreach (int i in nameOrder)
            {
                Marker mark = markers[i];
                string text = Destinations.DisplayName(mark.Entry.Name, Texts.T("unnamed"));
                // Measuring text is costly, so the size is taken again only when the name changes.
                if (mark.Name.text != text)
                {
                    mark.Name.text = text;
                    mark.NameSize = mark.Name.GetPreferredValues(text);
                    mark.Name.rectTransform.sizeDelta = mark.NameSize;
                }
                Vector2 at = mark.Rt.anchoredPosition - new Vector2(0f, mark.Rt.sizeDelta.y / 2f + 1f);
                Rect box = new Rect(at.x - mark.NameSize.x / 2f, at.y - mark.NameSize.y, mark.NameSize.x, mark.NameSize.y);
                // Both corners inside means the whole name is inside the map.
                bool fits = view.Contains(box.min) && view.Contains(box.max);
                // First come, first served: a name that fits is added to taken, so names later in
                // the order must avoid it.
                for (int j = 0; fits && j < taken.Count; j++) if (box.Overlaps(taken[j])) fits = false;
                if (fits)
                {
                    taken.Add(box);
                    mark.Name.rectTransform.anchoredPosition = at;
                    mark.Name.color = mark.Favorite ? new Color(1f, 0.85f, 0.54f) : Color.white;
                }
                if (mark.Name.gameObject.activeSelf != fits) mark.Name.gameObject.SetActive(fits);
            }
        }


        //  Zooming

        /// <summary>
        /// Zooms out until the nearest portals fit in the part of the map not under the bar,
        /// never further out than MaxFitZoom and never in from where the map opened.
        /// </summary>
        private static void ZoomToFit(Minimap map, TeleportWorld portal)
        {
            Player player = Player.m_localPlayer;
            if (!player) return;
            Vector3 here = player.transform.position;

            List<PortalEntry> list = PortalWorld.DestinationsFrom(PortalWorld.PositionOf(portal), ListTab.All, "", out _);
            // Nearest first by ground distance, so FitNearest takes the closest ones.
            list.Sort((a, b) => Utils.DistanceXZ(here, a.Position).CompareTo(Utils.DistanceXZ(here, b.Position)));

            Rect view = FreeArea(map);
            Vector2 centre = map.m_mapImageLarge.rectTransform.rect.center;
            float perUnit = 0f;
            int count = Mathf.Min(list.Count, FitNearest);
            for (int i = 0; i < count; i++)
            {
                Vector3 offset = list[i].Position - here;
                float across = Mathf.Abs(offset.x) + Padding;
                float along = Mathf.Abs(offset.z) + Padding;
                // World units per map pixel needed to show this portal on its side of the centre.
                // A portal 300 units east gives 360 with Padding, and with 400 pixels free to the
                // right that needs 0.9 units per pixel. The largest over the nearest portals wins.
                perUnit = Mathf.Max(perUnit,
                    across / Mathf.Max(1f, offset.x >= 0 ? view.xMax - centre.x : centre.x - view.xMin),
                    along / Mathf.Max(1f, offset.z >= 0f ? view.yMax - centre.y : centre.y - view.yMin));
            }
            // No destinations, so perUnit stays 0 and the zoom is left as it is.
            if (perUnit <= 0f) return;    //  Alone: nothing to shift the map for.
            float zoom = Mathf.Min(ZoomOf(map, perUnit), MaxFitZoom);
            // Zooming in is never done, so a map already further out than the fit keeps its zoom.
            if (zoom > map.LargeZoom)     //  Only ever out from where the map opens.
                map.LargeZoom = zoom;
        }

        /// <summary>What of the map is not under the bar.</summary>
        private static Rect FreeArea(Minimap map)
        {
            RectTransform image = map.m_mapImageLarge.rectTransform;
            Rect glass = image.rect;
            // The top of the free area is the map's top margin, or the bar's lower edge less the
            // margin if that is lower.
            float top = glass.yMax - glass.height * MapMargin;
            if (bar)
            {
                Vector3[] corner = new Vector3[4];
                bar.GetWorldCorners(corner);
                top = Mathf.Min(top, image.InverseTransformPoint(corner[0]).y - glass.height * MapMargin);
            }
            return Rect.MinMaxRect(
                glass.xMin + glass.width * MapMargin,
                glass.yMin + glass.height * MapMarginBottom,
                glass.xMax - glass.width * BarReservation,
                top);
        }

        /// <summary>The zoom at which one map image pixel covers perUnit world units.</summary>
        private static float ZoomOf(Minimap map, float perUnit) =>
            perUnit * map.m_mapImageLarge.rectTransform.rect.height / (map.m_textureSize * map.m_pixelSize);

        /// <summary>World units per map image pixel at the current zoom.</summary>
        private static float PerUnit(Minimap map) =>
            map.LargeZoom * map.m_textureSize * map.m_pixelSize / map.m_mapImageLarge.rectTransform.rect.height;

        private static void FocusSearch()
        {
            if (!searchField || !searchField.gameObject.activeInHierarchy) return;
            searchField.ActivateInputField();
            //  The caret is moved to the end of the text over the next few frames.
            caretToEnd = 4;
        }

        private static void OnSearch(string text)
        {
            search = text ?? "";
            cycleIndex = -1;
            Minimap map = Minimap.instance;
            Player player = Player.m_localPlayer;
            if (!IsOpen || !map || !player) return;
            if (search.Trim().Length == 0)
            {
                //  No search: back to where the picker opened.
                map.m_mapOffset = Vector3.zero;
                map.LargeZoom = openZoom;
                return;
            }
            ZoomToMatches(map);
        }

        /// <summary>
        /// Centres the map on what matches the search, zoomed so that all of it fits in the part
        /// of the map not under the bar.
        /// </summary>
        private static void ZoomToMatches(Minimap map)
        {
            Player player = Player.m_localPlayer;
            List<PortalEntry> list = PortalWorld.DestinationsFrom(PortalWorld.PositionOf(source), ListTab.All, search, out _);
            if (list.Count == 0 || !player) return;

            Vector3 low = list[0].Position, high = list[0].Position;
            foreach (PortalEntry entry in list)
            {
                low = Vector3.Min(low, entry.Position);
                high = Vector3.Max(high, entry.Position);
            }
            Rect free = FreeArea(map);
            //  60 world units each way for the pins and their names, and never fewer than
            //  1000 of them from bottom to top.
            map.LargeZoom = ZoomOf(map, Mathf.Max(
                (high.x - low.x + 2 * Padding) / free.width,
                (high.z - low.z + 2 * Padding) / free.height,
                MinSearchHalf * 2f / free.height));
            // The free area is not centred on the map image, so the offset moves the matches'
            // centre onto the free area's centre rather than onto the image's.
            Vector2 shift = (free.center - map.m_mapImageLarge.rectTransform.rect.center) * PerUnit(map);
            Vector3 centre = (low + high) / 2f;
            // m_mapOffset is relative to the player, so the player's position is taken off.
            map.m_mapOffset = new Vector3(
                centre.x - shift.x - player.transform.position.x,
                0f,
                centre.z - shift.y - player.transform.position.z);
        }

        /// <summary>
        /// Hides the map's own key hints and the public position toggle's pad hotkey while the
        /// picker is open, and puts them back after.
        /// </summary>
        private static void SetAsideMapControls(Minimap map, bool aside)
        {
            if (!map) return;
            if (aside)
            {
                hiddenHints.Clear();
                foreach (GameObject hint in map.m_hints)
                    if (hint && hint.activeSelf) { hint.SetActive(false); hiddenHints.Add(hint); }
                // The pad hotkey on the public position toggle is switched off, so its button is
                // free for the picker.
                publicHotkey = map.m_publicPosition ? map.m_publicPosition.GetComponentInChildren<UIGamePad>(true) : null;
                if (publicHotkey)
                {
                    publicHotkey.enabled = false;
                    if (publicHotkey.m_hint && publicHotkey.m_hint.activeSelf)
                    { publicHotkey.m_hint.SetActive(false); hiddenHints.Add(publicHotkey.m_hint); }
                }
            }
            else
            {
                // Only the hints that were showing before are turned back on.
                foreach (GameObject hint in hiddenHints) if (hint) hint.SetActive(true);
                hiddenHints.Clear();
                if (publicHotkey) publicHotkey.enabled = true;
                publicHotkey = null;
            }
        }

        private static void Cycle(Minimap map, Player player, int step)
        {
            List<PortalEntry> list = PortalWorld.DestinationsFrom(PortalWorld.PositionOf(source), ListTab.All, search, out _);
            if (list.Count == 0) return;
            // The cycle order is by 3D distance from the player, nearest first.
            list.Sort((a, b) => Vector3.Distance(player.transform.position, a.Position).CompareTo(Vector3.Distance(player.transform.position, b.Position)));
            // Keeps the index in range for either step direction. The first press, with the index
            // still at -1, lands on the nearest match either way.
            cycleIndex = cycleIndex < 0 ? 0 : ((cycleIndex + step) % list.Count + list.Count) % list.Count;
            Vector3 offset = list[cycleIndex].Position - player.transform.position;
            offset.y = 0f;
            map.m_mapOffset = offset;
        }

        private static void TravelToHovered()
        {
            if (hovered < 0) return;
            PortalEntry entry = markers[hovered].Entry;
            TeleportWorld portal = source;
            // The picker is closed before travelling, and the portal is copied first because Close
            // clears it.
            Close();
            Travel.Go(portal, entry);
        }


        private static int cycleIndex = -1;
        private static readonly List<Marker> markers = new List<Marker>();

        private static int hovered = -1;

        private static readonly List<Rect> taken = new List<Rect>();


        private static string search = "";
        private static readonly List<GameObject> hiddenHints = new List<GameObject>();
        //  The pad hotkey of the map's public position toggle, switched off while the picker is open.
        private static UIGamePad publicHotkey;

        //  Set when the map is closed by its own key, so that the list opens again.
        private static bool backToList;

        //  False until no key is held, so that the keys which opened the picker are not what
        //  fills the search box.
        private static bool keysReleased;
        private static bool focusSearchWhenFree;

        private static GuiInputField searchField;

        private static int matches;

        private static float openZoom;
        //  The map the parts were built under; a new map gets them built again.
        private static Minimap builtFor;

        /// <summary>The portal icon drawn on each badge.</summary>
        private static Sprite portalIcon;

        private static readonly List<int> nameOrder = new List<int>();

        private sealed class Marker
        {
            public RectTransform Rt;
            public Image Fill, Ring, Icon;
            public PortalEntry Entry;
            public bool Favorite, Visible;

            public TMP_Text Name;
            public Vector2 NameSize;
        }


        private const int FitNearest = 8;       //  How many of the nearest portals the opening zoom fits.
        //  World units kept around each portal when fitting.
        private const float Padding = 60f;
        private const float MaxFitZoom = 0.25f;

        private const float MinSearchHalf = 500f; //  Half the smallest extent a search zooms to.

        private const float BarWidth = 1000f;
        private const float BarHeight = 150f;
        private const float BarSide = 24f;
        private const float ListButtonWidth = 250f;

        /// <summary>How far below the top of the map the bar sits.</summary>
        private const float AboveTheLegend = -70f;

        /// <summary>The gap between a toggle's box and its label.</summary>
        private const float ToggleGap = 8f;

        /// <summary>The gap between the two toggles.</summary>
        private const float TogglesApart = 40f;
        private const float TitleGap = 24f;

        //  Margins of the map kept free, as parts of its size: left and top, bottom, and right.
        private const float MapMargin = 0.04f;
        private const float MapMarginBottom = 0.16f;
        private const float BarReservation = 0.10f;

        //  The list button sits at the right end of the bar, beside the search box.
        private const float ListX = BarWidth - BarSide - ListButtonWidth;
        private const float ListXWithoutSearch = 375f;

        private const string NamesButton = "JoyLStick";          //  L3: "show the names"

        private static readonly StringBuilder typed = new StringBuilder();


        private static bool searchWasFocused;

        private static int caretToEnd;

        /// <summary>The words on the two toggles, so that they are laid out again only when one changes.</summary>
        private static string toggleLabels;


        [HarmonyPatch(typeof(Minimap), nameof(Minimap.OnMapLeftClick))]
        private static class LeftClick
        {
            /// <summary>
            /// Returning false skips the game's left click, which only happens while a badge is
            /// hovered and the pointer is in use.
            /// </summary>
            private static bool Prefix()
            {
                if (!IsOpen || hovered < 0 || Pad.Active) return true;
                TravelToHovered();
                return false;
            }
        }

        [HarmonyPatch(typeof(Minimap), nameof(Minimap.RemovePinUnderPointer))]
        private static class RightClick
        {
            /// <summary>
            /// The right click favourites the badge instead of removing a pin under it.
            /// </summary>
            private static bool Prefix()
            {
                if (!IsOpen || hovered < 0 || Pad.Active) return true;
                Journal.ToggleFavorite(markers[hovered].Entry.Key);
                return false;
            }
        }

        [HarmonyPatch(typeof(Minimap), nameof(Minimap.OnMapMiddleClick))]
        private static class MiddleClick
        {
            private static bool Prefix()
            {
                if (!IsOpen || hovered < 0 || Pad.Active) return true;
                ListWindow.Ignore(markers[hovered].Entry);
                return false;
            }
        }

        //  With the pad, the picker has the map's input to itself.
        [HarmonyPatch(typeof(Minimap), nameof(Minimap.UpdateMap))]
        private static class TakeInput
        {
            private static void Prefix(ref bool takeInput)
            {
                // With the pad, the map's own handling is told not to take input, so the sticks
                // and buttons are the picker's.
                if (IsOpen && Pad.Active) takeInput = false;
            }
        }

        /// <summary>Closing the map with its own key goes back to the list; with a search in it, B clears the search instead.</summary>
        [HarmonyPatch(typeof(Minimap), nameof(Minimap.SetMapMode))]
        private static class MapKey
        {
            private static bool Prefix(Minimap.MapMode mode)
            {
                // Only closing or shrinking the map is of interest; opening it large passes
                // through.
                if (!IsOpen || mode == Minimap.MapMode.Large) return true;
                //  With a search in it: B clears the search and keeps the map open.
                if (ZInput.GetButtonDown("JoyButtonB") && search.Length > 0 && searchField)
                {
                    searchField.text = "";
                    return false;
                }
                //  The map's own key, on keyboard or pad, goes back to the list.
                if (ZInput.GetButtonDown("Map") || ZInput.GetButtonDown("JoyMap")) backToList = true;
                return true;
            }
        }
    }
}
