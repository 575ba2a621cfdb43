using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A trigger box that holds the lights, renderers and portals inside it, for PortalCamera to cull,
/// and tells culled objects when they enter or leave it.
/// </summary>
public class Zone : MonoBehaviour {
	/// <summary>
	/// Every zone that has woken
	/// </summary>
	public static List<Zone> allZones = new List<Zone>();

	/// <summary>
	/// Layers that a light inside this zone lights
	/// </summary>
	public LayerMask activeLayers;

	/// <summary>
	/// Zones processed along with this one
	/// </summary>
	public Zone[] linked = new Zone[0];

	/// <summary>
	/// Portals leading out of this zone
	/// </summary>
	public List<Portal> portals = new List<Portal>();

	/// <summary>
	/// Lights inside the zone, each with the renderers its range reaches
	/// </summary>
	public Dictionary<Light, List<Renderer>> lights = new Dictionary<Light, List<Renderer>>();

	/// <summary>
	/// Renderers that overlap the zone
	/// </summary>
	public List<Renderer> meshes = new List<Renderer>();

	void Awake() {
		allZones.Add(this);
	}

	// Use this for initialization
	void Start() {
		Bounds zoneBounds = collider.bounds;
		Object[] renderers = FindObjectsOfType(typeof(Renderer));

		// Gather lights inside the zone, with the renderers within their range
		foreach (Light l in FindObjectsOfType(typeof(Light))) {
			if (!Overlap(zoneBounds, new Bounds(l.transform.position, Vector3.zero))) continue;
			Bounds range = new Bounds(l.transform.position, new Vector3(l.range, l.range, l.range));
			List<Renderer> lit = new List<Renderer>();
			foreach (Renderer r in renderers) {
				if (Overlap(range, r.bounds)) lit.Add(r);
			}
			lights.Add(l, lit);
		}

		// Gather renderers that overlap the zone
		foreach (Renderer r in renderers) {
			if (Overlap(zoneBounds, r.bounds)) meshes.Add(r);
		}
	}

	/// <summary>
	/// Add a portal leading out of this zone
	/// </summary>
	public void AddPortal(Portal portal) {
		portals.Add(portal);
	}

	/// <summary>
	/// Whether two boxes overlap; touching faces count
	/// </summary>
	public static bool Overlap(Bounds a, Bounds b) {
		return a.min.x <= b.max.x && b.min.x <= a.max.x
			&& a.min.y <= b.max.y && b.min.y <= a.max.y
			&& a.min.z <= b.max.z && b.min.z <= a.max.z;
	}

	void OnTriggerEnter(Collider other) {
		CulledObject culled = other.GetComponent<CulledObject>();
		if (culled != null) culled.AddZone(this);
	}

	void OnTriggerExit(Collider other) {
		CulledObject culled = other.GetComponent<CulledObject>();
		if (culled != null) culled.RemoveZone(this);
	}
}
