/*
 * Builds a mod's UI pieces by borrowing the game's own art, fonts and controls where they exist,
 * and falls back to plain or generated substitutes when they don't. Rect, Place and Stretch create
 * and position RectTransforms on the UI layer. Panel, Inset, Title and Body dress those rects with
 * images and text copied from the game's text dialog and inventory screen. Clone, Button, Tab,
 * Scrollbar, InputField and ListRow copy live controls and strip their events so callers wire
 * their own. Sprites are cached in static fields: a name lookup filled from every loaded sprite,
 * upper-half cuts per source sprite, and shapes rasterized from signed distance functions on first
 * use. Label sizing keeps per-label state in two dictionaries so a label's first-seen maximum font
 * size survives repeated fitting.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace ClientPortals;

internal static class Ui
{
	/// <summary>
	/// Rect assigns this to every object it creates, so each built element sits on Unity's built-in
	/// UI layer.
	/// </summary>
	public const int Layer = 5; // UI

	public static readonly Color Orange = new Color(1.0f, 0.631f, 0.235f, 1f);
	public static readonly Color Beige = new Color(0.853f, 0.725f, 0.533f, 1f);
	public static readonly Color Dim = new Color(0.66f, 0.66f, 0.66f, 1f);

	/// <summary>
	/// Null until the first Sprite call, and rebuilt whenever it is null or empty, so a lookup made
	/// before any sprites were loaded is retried on the next call.
	/// </summary>
	private static Dictionary<string, Sprite?>? sprites;
	/// <summary>
	/// Keyed by source sprite; an entry whose cut sprite has been destroyed is cut again by
	/// UpperHalf.
	/// </summary>
	private static readonly Dictionary<Sprite, Sprite> upperHalves = new();
	/// <summary>
	/// Backing fields for the drawn shapes; Unity's bool test treats a destroyed sprite as missing,
	/// so it is drawn again.
	/// </summary>
	private static Sprite? star;
	private static Sprite? starOutline;
	private static Sprite? badge;
	private static Sprite? ring;
	private static Sprite? ringThick;
	private static Sprite? noSign;
	private static Sprite? cross;
	private static Sprite? dots;
	private static Sprite? check;

	/// <summary>
	/// Null when InventoryGui has no instance or no Canvas above it; otherwise the root canvas's
	/// transform, not the nearest canvas.
	/// </summary>
	public static Transform? CanvasRoot
	{
		get
		{
			if (!InventoryGui.instance)
			{
				return null;
			}
			Canvas canvas = InventoryGui.instance.GetComponentInParent<Canvas>();
			return canvas ? canvas.rootCanvas.transform : null;
		}
	}

	// The lookup behind this maps names to whichever sprite is loaded first, and
	// Resources.FindObjectsOfTypeAll is the expensive call, so it only runs when
	// the cache has to be rebuilt.
	public static Sprite? Sprite(string name)
	{
		if (sprites == null || sprites.Count == 0)
		{
			sprites = new Dictionary<string, Sprite?>();
			foreach (Sprite? s in Resources.FindObjectsOfTypeAll<Sprite>())
			{
				// Destroyed sprites are skipped, and for a repeated name the first one enumerated
				// wins.
				if (s && !sprites.ContainsKey(s!.name))
				{
					sprites[s!.name] = s;
				}
			}
		}
		// A name that is absent, or whose sprite was destroyed after caching, gives null; the
		// cache is not rebuilt for it.
		return sprites.TryGetValue(name, out Sprite? result) && result ? result : null;
	}

	/// <summary>
	/// Parents with worldPositionStays false, so the new rect keeps its local position, rotation
	/// and scale instead of being adjusted to the parent.
	/// </summary>
	public static RectTransform Rect(string name, Transform parent)
	{
		var rt = (RectTransform)new GameObject(name, typeof(RectTransform))
		{
			layer = Layer
		}.transform;
		rt.SetParent(parent, false);
		return rt;
	}

	// Positioned by its top-left corner, which is how we lay out by hand.
	public static RectTransform Place(RectTransform rt, float x, float y, float w, float h)
	{
		// Anchors and pivot both sit at the parent's top-left and y counts downward, so y = 10
		// becomes anchoredPosition.y = -10.
		rt.anchorMin = rt.anchorMax = new Vector2(0f, 1f);
		rt.pivot = new Vector2(0f, 1f);
		rt.anchoredPosition = new Vector2(x, -y);
		rt.sizeDelta = new Vector2(w, h);
		return rt;
	}

	public static RectTransform Stretch(RectTransform rt, float left = 0f, float top = 0f,
		float right = 0f, float bottom = 0f)
	{
		rt.anchorMin = Vector2.zero;
		rt.anchorMax = Vector2.one;
		rt.pivot = new Vector2(0.5f, 0.5f);
		rt.offsetMin = new Vector2(left, bottom);
		// Right and top are negated so positive values inset from those edges; e.g. right 4, top 6
		// gives offsetMax (-4, -6).
		rt.offsetMax = new Vector2(-right, -top);
		return rt;
	}

	public static void CopyImage(Image to, Image from)
	{
		to.sprite = from.sprite;
		to.type = from.type;
		to.material = from.material;
		to.color = from.color;
		to.pixelsPerUnitMultiplier = from.pixelsPerUnitMultiplier;
		to.fillCenter = from.fillCenter;
	}

	// The game's own dialog background. With mirrorBottom, the upper half of its art fills
	// both halves of the panel, the lower one flipped vertically.
	public static Image Panel(RectTransform rt, bool mirrorBottom = false)
	{
		// Only the text dialog is consulted; when it or its panel is absent, dialog stays null and
		// the fallback branch below runs.
		Image? dialog = TextInput.instance && TextInput.instance.m_panel
			? DialogBackground(TextInput.instance.m_panel.transform) : null;
		// Null unless mirroring was asked for, the dialog background was found and UpperHalf could
		// cut its sprite.
		Sprite? upper = mirrorBottom && dialog ? UpperHalf(dialog.sprite) : null;

		// Half is only reached when upper is set, which needs dialog, so dialog is not null here.
		// Each half fills a vertical slice of rt with zero offsets; the lower one is flipped by a
		// -1 y scale so the cut edges of the art meet at the middle.
		Image Half(string name, float from, float to, bool flip)
		{
			RectTransform r = Rect(name, rt);
			r.anchorMin = new Vector2(0f, from); r.anchorMax = new Vector2(1f, to);
			r.offsetMin = r.offsetMax = Vector2.zero;
			if (flip)
			{
				r.localScale = new Vector3(1f, -1f, 1f);
			}
			Image i = r.gameObject.AddComponent<Image>();
			CopyImage(i, dialog!);
			i.sprite = upper;
			return i;
		}

		if (upper)
		{
			Half("Lower", 0f, 0.5f, true);
			// In the mirrored case rt itself gets no Image; the upper half is returned for the
			// caller to style.
			return Half("Upper", 0.5f, 1f, false);
		}

		var image = rt.gameObject.AddComponent<Image>();
		if (dialog)
		{
			CopyImage(image, dialog!);
		}
		else
		{
			image.sprite = Sprite("woodpanel_trophys") ?? Sprite("woodpanel_settings");
			image.type = Image.Type.Sliced;
			// A loaded material named litpanel is used when one exists; without it the image keeps
			// the default material.
			Material? material = Resources.FindObjectsOfTypeAll<Material>().FirstOrDefault(m => m.name == "litpanel");
			if (material)
			{
				image.material = material;
			}
			if (!image.sprite)
			{
				// Neither fallback sprite was found, so the panel draws as a flat, nearly opaque
				// brown.
				image.color = new Color(0.16f, 0.12f, 0.08f, 0.97f);
			}
		}
		return image;
	}

	private static Sprite? UpperHalf(Sprite? sprite)
	{
		// Tightly packed sprites have no usable textureRect, so they give null and Panel uses the
		// whole sprite instead.
		if (!sprite || (sprite!.packed && sprite.packingMode == SpritePackingMode.Tight))
		{
			return null;
		}
		if (upperHalves.TryGetValue(sprite, out Sprite? existing) && existing)
		{
			return existing;
		}
		// Texture y runs upward, so the upper half starts at r.y + r.height / 2; a rect at y 0 and
		// 128 tall gives y 64, height 64. Left and right borders are kept, the bottom border
		// becomes 0 because the cut edge has none, and the top border is capped at the half
		// height.
		Rect r = sprite!.textureRect;
		Vector4 b = sprite.border;
		Sprite half = UnityEngine.Sprite.Create(sprite.texture,
			new Rect(r.x, r.y + r.height / 2f, r.width, r.height / 2f),
			new Vector2(0.5f, 0.5f), sprite.pixelsPerUnit, 0, SpriteMeshType.FullRect,
			new Vector4(b.x, 0f, b.z, Mathf.Min(b.w, r.height / 2f)));
		half.name = sprite!.name + " (upper half)";
		// Kept out of the hierarchy and not unloaded with scenes, so the cached cut stays valid.
		half.hideFlags = HideFlags.HideAndDontSave;
		return upperHalves[sprite] = half;
	}

	// The largest nine-sliced image of the dialog.
	private static Image? DialogBackground(Transform dialog)
	{
		// Searches inactive children too and ranks by current rect area, so the pick depends on
		// the dialog's layout at call time; null when no sliced image has a sprite.
		return dialog.GetComponentsInChildren<Image>(true)
			.Where(i => i.sprite && i.type == Image.Type.Sliced)
			.OrderByDescending(i => i.rectTransform.rect.width * i.rectTransform.rect.height)
			.FirstOrDefault();
	}

	// The game's item-grid tile, which reads as an inlaid socket; a dark fill without it.
	public static Image Inset(RectTransform rt)
	{
		var image = rt.gameObject.AddComponent<Image>();
		Sprite? sprite = Sprite("item_background_sunken") ?? Sprite("panel_interior_bkg_128");
		if (sprite)
		{
			image!.sprite = sprite;
			image.type = Image.Type.Sliced;
			// The sprite is drawn slightly transparent so whatever is behind the socket shows
			// faintly.
			image.color = new Color(1f, 1f, 1f, 0.9f);
		}
		else
		{
			image!.color = new Color(0, 0, 0, 0.45f);
		}
		return image;
	}

	/// <summary>
	/// Null when the dialog has no instance; the ! only quiets nullability, and callers use ?? to
	/// fall back between the two templates.
	/// </summary>
	private static TMP_Text TitleTemplate =>
		TextInput.instance ? TextInput.instance.m_topic! : null!;

	private static TMP_Text BodyTemplate =>
		InventoryGui.instance ? InventoryGui.instance.m_recipeDecription! : null!;

	public static TMP_Text Title(RectTransform rt, float size)
	{
		TMP_Text text = Text(rt, TitleTemplate ?? BodyTemplate, size, Orange,
			TextAlignmentOptions.Center);
		// A title stays on one line; pair with Fit when it may be longer than the rect.
		text.textWrappingMode = TextWrappingModes.NoWrap;
		return text;
	}

	// Text with characters past the Latin, Greek and Cyrillic ranges takes the body font,
	// everything else the title font.
	public static void SetHeader(TMP_Text text, string value)
	{
		// Skips the font check and mesh rebuild when the text is unchanged.
		if (!text || text.text == value)
		{
			return;
		}
		// U+052F ends the Cyrillic Supplement block, so accented Latin such as "Hütte" counts as
		// plain, while any character above it that is neither whitespace nor punctuation sends the
		// text to the body font.
		bool plain = value.All(c => c <= 0x52F || char.IsWhiteSpace(c) || char.IsPunctuation(c));
		TMP_Text? source = plain ? TitleTemplate ?? BodyTemplate : BodyTemplate ?? TitleTemplate;
		// Font, material and style are swapped together, and only when the font differs, so they
		// never mismatch.
		if (source && text.font != source.font)
		{
			text.font = source.font;
			text.fontSharedMaterial = source.fontSharedMaterial;
			text.fontStyle = source.fontStyle;
		}
		text.text = value;
		// Rebuilds the mesh now so sizes read in the same frame match the new text.
		text.ForceMeshUpdate();
	}

	// Descends from its current size down to min until the text fits.
	public static TMP_Text Fit(TMP_Text text, float min)
	{
		text.enableAutoSizing = true;
		// The current fontSize becomes the ceiling, so set the size first; e.g. size 24 with min
		// 14 lets TMP pick anything from 24 down to 14.
		text.fontSizeMax = text.fontSize;
		text.fontSizeMin = min;
		text.overflowMode = TextOverflowModes.Overflow;
		return text;
	}

	public static TMP_Text Body(RectTransform rt, float size, Color color, TextAlignmentOptions align)
	{
		return Text(rt, BodyTemplate ?? TitleTemplate, size, color, align);
	}

	private static TMP_Text Text(RectTransform rt, TMP_Text template, float size, Color color,
		TextAlignmentOptions align)
	{
		var text = rt.gameObject.AddComponent<TextMeshProUGUI>();
		// Without a template the component keeps TMP's default font.
		if (template)
		{
			text.font = template!.font;
			text.fontSharedMaterial = template.fontSharedMaterial;
			text.fontStyle = template.fontStyle;
			text.spriteAsset = template.spriteAsset;
		}
		text.fontSize = size;
		text.color = color;
		text.alignment = align;
		text.richText = true;
		// Text never takes raycasts, so it does not block clicks meant for the control beneath it.
		text.raycastTarget = false;
		text.textWrappingMode = TextWrappingModes.Normal;
		text.overflowMode = TextOverflowModes.Overflow;
		return text;
	}

	public static GameObject Clone(GameObject source, Transform parent, string name)
	{
		GameObject clone = Object.Instantiate(source, parent, false);
		clone.name = name;
		// Activated because the source may be a hidden control or an inactive prefab.
		clone.SetActive(true);
		// Anything that could act before we have wired it up. The hint is the game's floating
		// tooltip, which services its own events and would linger at the cursor.
		foreach (var gamepad in clone.GetComponentsInChildren<UIGamePad>(true))
		{
			if (gamepad.m_hint)
			{
				// DestroyImmediate removes these before the clone is returned rather than at the
				// end of the frame.
				Object.DestroyImmediate(gamepad.m_hint);
			}
			Object.DestroyImmediate(gamepad);
		}
		foreach (var selectable in clone.GetComponentsInChildren<Selectable>(true))
		{
			// Navigation is turned off so keys and gamepads cannot move focus into copied
			// controls, and fresh events drop every listener the game attached.
			selectable.navigation = new Navigation { mode = Navigation.Mode.None };
			if (selectable is Button button)
			{
				button.onClick = new Button.ButtonClickedEvent();
			}
			if (selectable is Toggle toggle)
			{
				toggle.onValueChanged = new Toggle.ToggleEvent();
			}
		}
		// The game localizes buttons by string id; ours carry literal text.
		foreach (Localize localize in clone.GetComponentsInChildren<Localize>(true))
		{
			Object.DestroyImmediate(localize);
		}
		return clone;
	}

	// A copy of the game's craft button, or a plain sliced button when there is none.
	public static Button Button(Transform parent, string name, System.Action onClick)
	{
		Button? source = InventoryGui.instance ? InventoryGui.instance.m_craftButton : null;
		Button button;
		if (source)
		{
			button = Clone(source!.gameObject, parent, name).GetComponent<Button>();
		}
		else
		{
			// Fallback: a sliced image, a Button and a stretched text child, so SetLabel still
			// finds a TMP_Text to write.
			var root = Rect(name, parent);
			Image image = root.gameObject.AddComponent<Image>();
			image.sprite = Sprite("button");
			image.type = Image.Type.Sliced;
			button = root.gameObject.AddComponent<Button>();
			RectTransform textRect = Stretch(Rect("Text", root));
			Body(textRect, 18f, Color.white, TextAlignmentOptions.Center);
		}
		button.onClick.AddListener(() => onClick());
		return button;
	}

	// A copy of the game's craft tab, or a button when there is none.
	public static Button Tab(Transform parent, string name, System.Action onClick)
	{
		Button? source = InventoryGui.instance ? InventoryGui.instance.m_tabCraft : null;
		if (!source)
		{
			return Button(parent, name, onClick);
		}
		Button button = Clone(source!.gameObject, parent, name).GetComponent<Button>();
		button.onClick.AddListener(() => onClick());
		return button;
	}

	public static void SetLabel(Component control, string text)
	{
		// Finds the first TMP_Text among children, inactive ones included; the text is assigned
		// only when it differs.
		TMP_Text label = control.GetComponentInChildren<TMP_Text>(true);
		if (label && label.text != text)
		{
			label.text = text;
		}
	}

	// Freezes the label at the size that fits every text it may show, so it keeps
	// one size as its text changes.
	public static void SetLabel(Component control, string text, string[] all)
	{
		TMP_Text label = control.GetComponentInChildren<TMP_Text>(true);
		if (!label)
		{
			return;
		}
		// The joined texts are the cache key, so measuring runs again only when the set of
		// possible texts changes; e.g. {"On", "Off"} measures both and freezes at the smaller
		// fitted size.
		string key = string.Join("\n", all);
		if (!fittedFor.TryGetValue(label, out string? fitted) || fitted != key)
		{
			float size = float.MaxValue;
			foreach (string t in all)
			{
				size = Mathf.Min(size, FittedSize(label, t));
			}
			Freeze(label, size);
			fittedFor[label] = key;
		}
		if (label.text != text)
		{
			label.text = text;
		}
	}

	// Labels side by side end the same size: the largest at which each fits its text.
	public static void SetLabels(Component[] controls, string[] texts)
	{
		TMP_Text?[] labels = controls.Select(c => c.GetComponentInChildren<TMP_Text>(true)).ToArray();
		string key = string.Join("\n", texts);
		// texts must have an entry for every control, index i pairing with control i. Refits all
		// labels when any one's key differs; SetLabel and SetLabels share fittedFor, so a label
		// moved between them is refitted.
		if (labels.Any(l => l && (!fittedFor.TryGetValue(l, out string? fitted) || fitted != key)))
		{
			float size = float.MaxValue;
			for (int i = 0; i < labels.Length; i++)
			{
				if (labels[i])
				{
					size = Mathf.Min(size, FittedSize(labels[i]!, texts[i]));
				}
			}
			// Labels that were missing are skipped; if none exist the size stays float.MaxValue
			// but nothing is frozen.
			foreach (TMP_Text? label in labels)
			{
				if (label)
				{
					Freeze(label!, size);
					fittedFor[label!] = key;
				}
			}
		}
		for (int i = 0; i < labels.Length; i++)
		{
			if (labels[i] && labels[i]!.text != texts[i])
			{
				labels[i]!.text = texts[i];
			}
		}
	}

	/// <summary>
	/// Floor for measuring; a label whose maximum is below 10 uses its maximum as the floor
	/// instead.
	/// </summary>
	private const float MinLabelSize = 10f;

	private static readonly Dictionary<TMP_Text, string> fittedFor = new();
	/// <summary>
	/// The first-seen maximum per label, recorded before Freeze turns auto-sizing off, so later
	/// fits start from the label's original size rather than a frozen smaller one.
	/// </summary>
	private static readonly Dictionary<TMP_Text, float> largest = new();

	private static float FittedSize(TMP_Text label, string text)
	{
		if (!largest.TryGetValue(label, out float max))
		{
			max = label.enableAutoSizing ? label.fontSizeMax : label.fontSize;
			largest[label] = max;
		}
		// Measures by letting TMP auto-size between max and the floor, then forcing a layout so
		// fontSize holds the chosen size; the label is left with this text and auto-sizing on
		// until Freeze runs.
		label.fontSizeMax = max;
		label.fontSizeMin = Mathf.Min(MinLabelSize, max);
		label.enableAutoSizing = true;
		label.text = text;
		label.ForceMeshUpdate();
		return label.fontSize;
	}

	private static void Freeze(TMP_Text label, float size)
	{
		label.enableAutoSizing = false;
		label.fontSize = size;
	}

	// A copy of the recipe list's scrollbar.
	public static Scrollbar? Scrollbar(Transform parent)
	{
		Scrollbar? source = InventoryGui.instance ? InventoryGui.instance.m_recipeListScroll : null;
		if (!source)
		{
			return null;
		}
		Scrollbar bar = Clone(source!.gameObject, parent, "Scrollbar").GetComponent<Scrollbar>();
		// The game's listeners are dropped; BottomToTop puts the handle at the top when the value
		// is 1.
		bar.onValueChanged = new Scrollbar.ScrollEvent();
		bar.direction = UnityEngine.UI.Scrollbar.Direction.BottomToTop;
		return bar;
	}

	// A copy of the text dialog's input field, emptied of its events, as a search box.
	public static GUIFramework.GuiInputField? InputField(Transform parent)
	{
		GUIFramework.GuiInputField? source = TextInput.instance
			? TextInput.instance.m_inputField : null;
		if (!source)
		{
			return null;
		}
		GUIFramework.GuiInputField field = Clone(source!.gameObject, parent, "Search")
			.GetComponent<GUIFramework.GuiInputField>();
		// The field's own submit event and the four TMP_InputField events are replaced, so none of
		// the text dialog's handlers run for this copy.
		field.OnInputSubmit = new GUIFramework.OnInputSubmitEvent();
		field.onValueChanged = new TMP_InputField.OnChangeEvent();
		field.onSubmit = new TMP_InputField.SubmitEvent();
		field.onEndEdit = new TMP_InputField.SubmitEvent();
		field.onDeselect = new TMP_InputField.SelectionEvent();
		field.restoreOriginalTextOnEscape = false;
		field.characterLimit = 32;
		field.lineType = TMP_InputField.LineType.SingleLine;
		field.onFocusSelectAll = false;
		// Clears any text carried over from the dialog's field.
		field.text = "";
		AddClearButton(field);
		return field;
	}

	// An x that clears the field, hidden while the field is empty, like a browser's search box.
	private static void AddClearButton(GUIFramework.GuiInputField field)
	{
		RectTransform rt = Rect("Clear", field.transform);
		// Anchored at the middle of the field's right edge, 8 units in, 22 units square.
		rt.anchorMin = rt.anchorMax = rt.pivot = new Vector2(1f, 0.5f);
		rt.anchoredPosition = new Vector2(-8f, 0f);
		rt.sizeDelta = new Vector2(22f, 22f);
		Image image = rt.gameObject.AddComponent<Image>();
		image.sprite = Cross;
		image.color = Dim;
		Button button = rt.gameObject.AddComponent<Button>();
		button.navigation = new Navigation { mode = Navigation.Mode.None };
		var colors = button.colors;
		// Tint components above 1 brighten the Dim color while the pointer is over the x.
		colors.highlightedColor = new Color(1.4f, 1.4f, 1.4f);
		button.colors = colors;
		button.onClick.AddListener(() =>
		{
			field.text = "";
			// Focus returns to the field so typing can continue after clearing.
			field.ActivateInputField();
		});
		// Keeps the text clear of the x.
		if (field.textViewport)
		{
			field.textViewport.offsetMax -= new Vector2(28f, 0f);
		}
		ShowWhenText visibility = field.gameObject.AddComponent<ShowWhenText>();
		visibility.Field = field;
		visibility.Target = rt.gameObject;
	}

	public static bool AnyKeyHeld =>
		UnityEngine.InputSystem.Keyboard.current is { anyKey: { isPressed: true } };

	// The game's recipe-list row, as a portal row.
	public static GameObject? ListRow(Transform parent)
	{
		// Null when the inventory screen or its row prefab is missing.
		return InventoryGui.instance && InventoryGui.instance.m_recipeElementPrefab
			? Clone(InventoryGui.instance.m_recipeElementPrefab, parent, "Portal")
			: null;
	}

	// Unity keeps pressed buttons selected; this clears the selection.
	public static void Deselect()
	{
		if (EventSystem.current && EventSystem.current.currentSelectedGameObject)
		{
			EventSystem.current.SetSelectedGameObject(null);
		}
	}

	// Shapes drawn at runtime, each made on first use.
	public static Sprite Star => star ? star! : star = Shape(64, StarDistance);
	/// <summary>
	/// The 4 is ringWidth, giving an outline about 4 pixels wide inside the star's edge.
	/// </summary>
	public static Sprite StarOutline => starOutline ? starOutline! : starOutline = Shape(64, StarDistance, 4f);
	public static Sprite Badge => badge ? badge! : badge = Shape(48, RoundedSquare);
	/// <summary>
	/// Ring and RingThick share the badge's outline and keep only a band 3 or 5 pixels inside its
	/// edge.
	/// </summary>
	public static Sprite Ring => ring ? ring! : ring = Shape(48, RoundedSquare, ringWidth: 3f);
	public static Sprite RingThick => ringThick ? ringThick! : ringThick = Shape(48, RoundedSquare, ringWidth: 5f);
	public static Sprite NoSign => noSign ? noSign! : noSign = Shape(48, NoSignDistance);
	public static Sprite Cross => cross ? cross! : cross = Shape(48, CrossDistance);
	public static Sprite Dots => dots ? dots! : dots = Shape(48, DotsDistance);
	public static Sprite Check => check ? check! : check = Shape(48, CheckDistance);

	private static float CheckDistance(Vector2 p, float half)
	{
		// Two capsules of radius 3.6, corner to bend and bend to tip, within an 8-pixel margin; at
		// half 24 extent is 16, so the bend sits at (-3.2, -8.8).
		float extent = half - 8f;
		float Segment(Vector2 from, Vector2 to)
		{
			Vector2 d = to - from;
			float t = Mathf.Clamp01(Vector2.Dot(p - from, d) / d.sqrMagnitude);
			return (p - (from + d * t)).magnitude - 3.6f;
		}
		var corner = new Vector2(-0.75f * extent, 0.05f * extent);
		var bend = new Vector2(-0.2f * extent, -0.55f * extent);
		var tip = new Vector2(0.8f * extent, 0.6f * extent);
		return Mathf.Min(Segment(corner, bend), Segment(bend, tip));
	}

	private static float CrossDistance(Vector2 p, float half)
	{
		float extent = half - 8f;
		float Bar(Vector2 d)
		{
			// Projecting p onto a diagonal and clamping to ±extent turns each bar into a segment
			// of radius 3.2; at half 24 each runs 16 units either way from the centre.
			float t = Mathf.Clamp(Vector2.Dot(p, d), -extent, extent);
			return (p - d * t).magnitude - 3.2f;
		}
		return Mathf.Min(Bar(new Vector2(1, 1).normalized), Bar(new Vector2(1, -1).normalized));
	}

	// Three dots in a row.
	private static float DotsDistance(Vector2 p, float half)
	{
		// At half 24 spacing is (24 - 9) / 1.2 = 12.5, so dots of radius 5 sit at x -12.5, 0 and
		// 12.5, the outer ones reaching 17.5.
		float spacing = (half - 4f - 5f) / 1.2f;
		float d = float.MaxValue;
		for (int i = -1; i <= 1; i++)
		{
			d = Mathf.Min(d, (p - new Vector2(i * spacing, 0f)).magnitude - 5f);
		}
		return d;
	}

	// A ring with a bar through it.
	private static float NoSignDistance(Vector2 p, float half)
	{
		// At half 24 the radius is 17.4 and the ring is a band 2.6 either side of it; the bar runs
		// along the (1, -1) diagonal, top-left to bottom-right, clamped to that radius.
		float radius = half - 4f - 2.6f;
		float ring = Mathf.Abs(p.magnitude - radius) - 2.6f;
		var d = new Vector2(1f, -1f).normalized;
		float t = Mathf.Clamp(Vector2.Dot(p, d), -radius, radius);
		float bar = (p - d * t).magnitude - 2.6f;
		return Mathf.Min(ring, bar);
	}

	private static float RoundedSquare(Vector2 p, float half)
	{
		// Rounded-box distance: the inner box reaches half - 12 and the corner radius of 10 adds
		// to it, leaving a 2-pixel margin; at half 24 the square spans ±22.
		float x = Mathf.Abs(p.x) - (half - 2f - 10f);
		float y = Mathf.Abs(p.y) - (half - 2f - 10f);
		float d = new Vector2(Mathf.Max(x, 0f), Mathf.Max(y, 0f)).magnitude + Mathf.Min(Mathf.Max(x, y), 0f);
		return d - 10f;
	}

	private static float StarDistance(Vector2 p, float half)
	{
		// Ten points alternate between outer and 0.45 of it, starting straight up and stepping 36
		// degrees; at half 32 outer is 29 and inner 13.05. Distance is to the nearest edge, and an
		// even-odd crossing test over the same edges makes it negative inside.
		float outer = half - 3f;
		float inner = outer * 0.45f;
		var pts = new Vector2[10];
		for (int i = 0; i < 10; i++)
		{
			float angle = Mathf.PI / 2f + i * Mathf.PI / 5f;
			float r = (i % 2 == 0) ? outer : inner;
			pts[i] = new Vector2(Mathf.Cos(angle) * r, Mathf.Sin(angle) * r);
		}
		float d = float.MaxValue;
		bool inside = false;
		for (int i = 0, j = 9; i < 10; j = i++)
		{
			Vector2 a = pts[j], b = pts[i], e = b - a;
			float t = Mathf.Clamp01(Vector2.Dot(p - a, e) / e.sqrMagnitude);
			d = Mathf.Min(d, (p - (a + e * t)).magnitude);
			if (a.y > p.y != b.y > p.y && p.x < (b.x - a.x) * (p.y - a.y) / (b.y - a.y) + a.x)
			{
				inside = !inside;
			}
		}
		return inside ? -d : d;
	}

	// A signed distance function, antialiased over half a pixel at the edge.
	private static Sprite Shape(int size, System.Func<Vector2, float, float> distance, float ringWidth = 0f)
	{
		var texture = new Texture2D(size, size, TextureFormat.RGBA32, false)
		{
			filterMode = FilterMode.Bilinear, wrapMode = TextureWrapMode.Clamp,
			hideFlags = HideFlags.HideAndDontSave
		};
		float half = size / 2f;
		for (int y = 0; y < size; y++)
		{
			for (int x = 0; x < size; x++)
			{
				// Sampled at pixel centres relative to the texture centre, so the shape is
				// symmetric. Alpha is 1 at d <= -0.5 and 0 at d >= 0.5.
				float d = distance(new Vector2(x + 0.5f - half, y + 0.5f - half), half);
				float alpha = Mathf.Clamp01(0.5f - d);
				if (ringWidth > 0f)
				{
					// A second ramp removes the interior deeper than ringWidth; with 3, alpha is 0
					// at d <= -3.5 and full from d -2.5 out to the edge.
					alpha *= Mathf.Clamp01(d + ringWidth + 0.5f);
				}
				texture.SetPixel(x, y, new Color(1, 1, 1, alpha));
			}
		}
		texture.Apply();
		// At 100 pixels per unit; the pivot is centred to match the distance functions' origin.
		var result = UnityEngine.Sprite.Create(texture, new Rect(0, 0, size, size), new Vector2(0.5f, 0.5f), 100f);
		result.hideFlags = HideFlags.HideAndDontSave;
		return result;
	}

	// The game's own portal art, from the piece prefab. Nothing of the piece itself
	// is ever built.
	public static Sprite? PortalIcon()
	{
		// Null when ZNetScene has no instance, the prefab is not found or it has no Piece; only
		// the prefab's data is read.
		GameObject prefab = ZNetScene.instance ? ZNetScene.instance.GetPrefab("portal_wood") : null!;
		Piece piece = prefab ? prefab!.GetComponent<Piece>() : null!;
		return piece ? piece!.m_icon : null;
	}
}
