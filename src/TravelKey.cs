using HarmonyLib;
using UnityEngine;

namespace ClientPortals;

/// <summary>
/// Opens the picker from the travel key or the pad's travel button.
/// </summary>
internal static class TravelKey
{
	// The pad's travel button.
	private const string PadButton = "JoyLStick";

	// Set when the pad button goes down; a release while it is still set is a
	// click. See Update.
	private static bool padPending;

	/// <summary>
	/// The portal under the crosshair, if there is one.
	/// </summary>
	public static TeleportWorld Hovered()
	{
		var player = Player.m_localPlayer;
		var hover = player ? player.GetHoverObject() : null;
		return hover ? hover.GetComponentInParent<TeleportWorld>() : null;
	}

	public static bool KeyHeld => Pad.Held(Plugin.TravelKey.Value);

	private static bool Held => KeyHeld || ZInput.GetButton(PadButton);

	public static string Hint => Pad.Active ? Pad.Glyph(PadButton) : Pad.KeyName(Plugin.TravelKey.Value);

	/// <summary>
	/// Whether the travel key or button is held over a portal while no picker
	/// is open, during which the player's other input is held back.
	/// </summary>
	public static bool Suppressing
	{
		// Calls Hovered last, so the crosshair is only checked once the cheaper tests have passed.
		get { return !Picker.IsOpen && Journal.Current != null && Held && Hovered(); }
	}

	public static void Update()
	{
		if (Picker.IsOpen || Travel.Busy || Journal.Current == null || GameUiOpen)
		{
			// Any half-made pad click is dropped while travel cannot start, so it cannot finish
			// later.
			padPending = false;
			return;
		}

		var pressed = Pad.Pressed(Plugin.TravelKey.Value);

		// On the pad only a click over a portal opens the picker: a press that
		// is followed by the game's use button, or that leaves the portal, is
		// dropped.
		if (Pad.Down(PadButton)) padPending = true;

		if (padPending)
		{
			// A use press, or moving off the portal, cancels the pending click so the game's use
			// and the picker never both act.
			if (ZInput.GetButtonDown("JoyUse") || !Hovered()) padPending = false;
		}

		var clicked = false;
		if (padPending && ZInput.GetButtonUp(PadButton))
		{
			padPending = false;
			clicked = true;
		}

		// A keyboard press and a pad click both open the picker on the portal under the crosshair
		// at that moment.
		var portal = pressed || clicked ? Hovered() : null;
		if (portal) Picker.Open(portal);
	}

	/// <summary>
	/// Whether one of the game's own screens or text fields is in use.
	/// </summary>
	public static bool GameUiOpen =>
		TextInput.IsVisible()
		|| Menu.IsVisible()
		|| Console.IsVisible()
		|| Chat.instance && Chat.instance.HasFocus()
		|| InventoryGui.IsVisible()
		|| Minimap.IsOpen()
		|| Hud.IsPieceSelectionVisible();

	/// <summary>
	/// Holds back the player's input other than looking while the travel key
	/// or button is held over a portal.
	/// </summary>
	[HarmonyPatch(typeof(PlayerController), "TakeInput")]
	private static class NoControls
	{
		private static void Postfix(bool look, ref bool __result)
		{
			// Only non-look input is held back, so the camera can still turn while the key is
			// held.
			if (!look && __result && Suppressing) __result = false;
		}
	}
}

/// <summary>
/// Reports a text input as visible while either picker blocks input, so the
/// game's own keys stay quiet.
/// </summary>
[HarmonyPatch(typeof(TextInput), "IsVisible")]
internal static class BlockGameInput
{
	private static void Postfix(ref bool __result) =>
		__result |= ListWindow.BlocksInput || MapPicker.BlocksInput;
}

/// <summary>
/// While the list blocks input, the hotbar only refreshes its icons.
/// </summary>
[HarmonyPatch(typeof(HotkeyBar), "Update")]
internal static class NoHotbarUnderTheList
{
	private static bool Prefix(HotkeyBar __instance)
	{
		if (!ListWindow.BlocksInput) return true;

		// Icons keep updating so the bar stays current while its keys are ignored.
		__instance.UpdateIcons(Player.m_localPlayer);
		return false;
	}
}

/// <summary>
/// Skips the inventory screen's update under the list unless it is visible.
/// </summary>
[HarmonyPatch(typeof(InventoryGui), "Update")]
internal static class NoInventoryUnderTheList
{
	private static bool Prefix() => !ListWindow.BlocksInput || InventoryGui.IsVisible();
}

/// <summary>
/// The mouse wheel reads as still while the list blocks input.
/// </summary>
[HarmonyPatch(typeof(ZInput), nameof(ZInput.Internal_GetMouseScrollWheel))]
internal static class NoWheelUnderTheList
{
	private static void Postfix(ref float __result)
	{
		if (ListWindow.BlocksInput) __result = 0f;
	}
}

/// <summary>
/// Keyboard keys read through <see cref="Input"/> as not pressed while either
/// picker blocks input; mouse buttons and the like still pass.
/// </summary>
[HarmonyPatch]
internal static class NoKeysForOtherMods
{
	private static bool Typing => ListWindow.BlocksInput || MapPicker.BlocksInput;

	[HarmonyPrefix]
	[HarmonyPatch(typeof(Input), nameof(Input.GetKey), typeof(KeyCode))]
	private static bool Key(KeyCode key, ref bool __result) => Pass(key, ref __result);

	[HarmonyPrefix]
	[HarmonyPatch(typeof(Input), nameof(Input.GetKeyDown), typeof(KeyCode))]
	private static bool KeyDown(KeyCode key, ref bool __result) => Pass(key, ref __result);

	[HarmonyPrefix]
	[HarmonyPatch(typeof(Input), nameof(Input.GetKeyUp), typeof(KeyCode))]
	private static bool KeyUp(KeyCode key, ref bool __result) => Pass(key, ref __result);

	private static bool Pass(KeyCode key, ref bool __result)
	{
		// KeyCode values from Mouse0 up are mouse and joystick buttons and always pass through.
		if (key >= KeyCode.Mouse0 || !Typing) return true;

		__result = false;
		return false;
	}
}

/// <summary>
/// Raises the text limit when a portal's name is asked for.
/// </summary>
[HarmonyPatch(typeof(TextInput), nameof(TextInput.RequestText))]
internal static class LongerPortalNames
{
	private static void Prefix(TextReceiver sign, ref int charLimit)
	{
		// Only raises the limit; a caller asking for more than NameLimit keeps its own.
		if (sign is TeleportWorld) charLimit = Mathf.Max(charLimit, Plugin.NameLimit.Value);
	}
}

/// <summary>
/// While the list blocks input, the connection panel's update may not show or
/// hide it: its root is set back to what it was before.
/// </summary>
[HarmonyPatch(typeof(ConnectPanel), nameof(ConnectPanel.Update))]
internal static class NoNetworkPanelUnderTheList
{
	/// <summary>
	/// Records whether the panel was shown before the game's update ran, for Postfix to restore.
	/// </summary>
	private static void Prefix(ConnectPanel __instance, out bool __state) =>
		__state = __instance.m_root && __instance.m_root.gameObject.activeSelf;

	private static void Postfix(ConnectPanel __instance, bool __state)
	{
		if (ListWindow.BlocksInput && __instance.m_root && __instance.m_root.gameObject.activeSelf != __state)
		{
			__instance.m_root.gameObject.SetActive(__state);
		}
	}
}
