using System.Collections.Generic;
using UnityEngine;

namespace ClientPortals;

/// <summary>
/// Puts a portal's name above it, turned to face your camera.
/// </summary>
internal sealed class PortalLabel : MonoBehaviour
{
	/// <summary>
	/// Four copies of the text in black, pushed one step left, right, down and up, make an outline
	/// around the white front text.
	/// </summary>
	private readonly TextMesh[] outline = new TextMesh[4];

	/// <summary>
	/// Every renderer made in Mesh, so Show can turn the whole label on or off at once.
	/// </summary>
	private readonly List<MeshRenderer> renderers = new List<MeshRenderer>();
	private string text = "";
	/// <summary>
	/// Starts at -1 so the first Appearance call always applies the configured size.
	/// </summary>
	private float size = -1f;

	// The height of the top of the portal's model above its origin, measured
	// once a model is found.
	private float top = -1f;

	// Clearance between the top of the model and the label.
	private const float AboveTop = 0.45f;

	// Layers that block the view of a label.
	private static int solidMask;

	// The font last applied, so it is only set again when it changes.
	private string fontName;
	private int fontSize;

	/// <summary>
	/// Shared by every label; sixteen hits are read per ray and any beyond that are not seen.
	/// </summary>
	private static readonly RaycastHit[] hits = new RaycastHit[16];

	private TeleportWorld portal;
	private Transform root;
	private TextMesh front;
	private float nextRead;

	private static readonly Vector2[] OutlineOffsets =
	{
		new Vector2(-1, 0), new Vector2(1, 0), new Vector2(0, -1), new Vector2(0, 1),
	};

	private void Awake()
	{
		portal = GetComponent<TeleportWorld>();
	}

	private void OnDestroy()
	{
		if (root) Destroy(root.gameObject);
	}

	private void Build()
	{
		root = new GameObject("ClientPortals Label").transform;
		// Parented to the portal, so the label moves with it and is removed along with it.
		root.SetParent(transform, false);

		for (var i = 0; i < outline.Length; i++)
		{
			outline[i] = Mesh("Outline", new Color(0f, 0f, 0f, 0.85f));
		}

		front = Mesh("Text", Color.white);
		// Set slightly toward the camera side so the front text draws over the outline copies.
		front.transform.localPosition = new Vector3(0f, 0f, -0.01f);
	}

	private TextMesh Mesh(string name, Color color)
	{
		var child = new GameObject(name);
		child.transform.SetParent(root, false);
		var mesh = child.AddComponent<TextMesh>();
		mesh.anchor = TextAnchor.MiddleCenter;
		mesh.alignment = TextAlignment.Center;
		mesh.color = color;

		var renderer = child.GetComponent<MeshRenderer>();
		renderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
		renderer.receiveShadows = false;
		renderers.Add(renderer);
		return mesh;
	}

	private void LateUpdate()
	{
		if (!PortalLabels.Active || !portal || !portal.m_nview || !portal.m_nview.IsValid())
		{
			Show(false);
			return;
		}

		// The label is built on the first active frame, not in Awake, so portals that never show a
		// label make no objects.
		if (!root) Build();

		// Reading the portal's name is throttled to the configured interval.
		if (Time.time >= nextRead)
		{
			// A zero interval reads the name every frame.
			nextRead = Time.time + PortalLabels.UpdateInterval.Value;
			SetText(Destinations.DisplayName(portal.GetText(),
				PortalLabels.ShowWhenEmpty.Value ? Texts.T("unnamed") : ""));
		}

		var cam = Utils.GetMainCamera();
		var player = Player.m_localPlayer;

		var far = PortalLabels.MaxDistance.Value;
		if (text.Length == 0
			|| !cam
			|| !player
			|| far > 0f && (player.transform.position - transform.position).sqrMagnitude > far * far
			|| PortalLabels.RequireLineOfSight.Value && !InSight(cam))
		{
			Show(false);
			return;
		}

		Appearance();

		// Point the text away from the camera so it reads the right way round.
		var toward = root.position - cam.transform.position;
		// Guards LookRotation against a zero vector when the camera sits on the label.
		if (toward.sqrMagnitude > 0.0001f)
		{
			root.rotation = Quaternion.LookRotation(toward.normalized, Vector3.up);
		}

		Show(true);
	}

	private void SetText(string value)
	{
		if (value == text) return;
		text = value;
		front.text = value;
		foreach (var child in outline) child.text = value;
	}

	private void Appearance()
	{
		// The label sits at least HeightOffset up, and higher when the model's top plus clearance
		// is higher.
		root.localPosition = Vector3.up * Mathf.Max(PortalLabels.HeightOffset.Value, Top() + AboveTop);

		// Font and size are only applied when they change.
		var nameFont = PortalLabels.FontName.Value;
		var newFontSize = PortalLabels.FontSize.Value;
		if (nameFont != fontName || newFontSize != fontSize)
		{
			fontName = nameFont;
			fontSize = newFontSize;
			var named = PortalLabels.ResolveFont(nameFont);
			// If the font name does not resolve, only the size is applied and the current font
			// stays.
			foreach (var child in new[] { outline[0], outline[1], outline[2], outline[3], front })
			{
				child.fontSize = newFontSize;
				if (!named) continue;
				child.font = named;
				child.GetComponent<MeshRenderer>().sharedMaterial = named.material;
			}
		}

		var size = PortalLabels.Size.Value;
		if (!Mathf.Approximately(size, this.size))
		{
			this.size = size;
			front.characterSize = size;
			for (var i = 0; i < outline.Length; i++)
			{
				outline[i].characterSize = size;
				// The outline offset grows with character size: at size 0.3 each copy is moved 0.1
				// units.
				outline[i].transform.localPosition = (Vector3)OutlineOffsets[i] * size / 3f;
			}
		}

		front.color = PortalLabels.CurrentColor();
	}

	// The highest point of the portal's own renderers in its local space, not
	// counting the label itself.
	private float Top()
	{
		if (top >= 0f) return top;

		// Starts at zero, so a model that lies below its origin gives 0 here.
		var highest = 0f;
		foreach (var renderer in GetComponentsInChildren<Renderer>(true))
		{
			if (!renderer || renderer.transform.IsChildOf(root)) continue;
			var b = renderer.bounds;
			highest = Mathf.Max(highest, transform.InverseTransformPoint(new Vector3(b.center.x, b.max.y, b.center.z)).y);
		}

		// Cached once a real model has been measured.
		if (highest > 0.5f) top = highest;

		return highest;
	}

	// Whether the nearest solid thing between the camera and the portal is the
	// portal itself, or nothing. The local player is not counted.
	private bool InSight(Camera cam)
	{
		if (solidMask == 0)
		{
			solidMask = LayerMask.GetMask(
				"Default", "static_solid", "Default_small", "piece", "terrain", "vehicle", "viewblock");
		}

		var from = cam.transform.position;
		// The ray aims 1.2 units above the portal's origin, not at its base.
		var to = transform.position + Vector3.up * 1.2f;
		var delta = to - from;
		var length = delta.magnitude;
		// A camera almost on the aim point counts as in sight, and a zero-length ray direction is
		// avoided.
		if (length < 0.05f) return true;

		var count = Physics.RaycastNonAlloc(
			from, delta / length, hits, length, solidMask, QueryTriggerInteraction.Ignore);

		Collider nearest = null;
		var nearestDistance = float.MaxValue;
		var self = Player.m_localPlayer;
		for (var i = 0; i < count; i++)
		{
			var collider = hits[i].collider;
			if (!collider) continue;
			// The local player's own colliders are skipped so your body never hides the label.
			if (self && collider.transform.IsChildOf(self.transform)) continue;
			if (hits[i].distance >= nearestDistance) continue;
			nearestDistance = hits[i].distance;
			nearest = collider;
		}

		// No hit, or a nearest hit on the portal's own colliders, counts as in sight.
		return !nearest || nearest.transform.IsChildOf(transform);
	}

	private void Show(bool on)
	{
		foreach (var renderer in renderers)
		{
			// Only changes the flag when it differs, to avoid setting it every frame.
			if (renderer && renderer.enabled != on) renderer.enabled = on;
		}
	}
}
