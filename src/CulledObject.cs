using UnityEngine;
using System.Collections;

/// <summary>
/// Component that returns new culling masks based on active zones
/// </summary>
public abstract class CulledObject : MonoBehaviour {
	/// <summary>
	/// All the zones that have effect upon this object
	/// </summary>
	public System.Collections.IList currentZones = new System.Collections.ArrayList();

	/// <summary>
	/// Called whenever the culling mask should be updated
	/// </summary>
	/// <param name="mask">
	/// New culling mask
	/// </param>
	protected abstract void UpdateCullingMask(LayerMask mask);

	/// <summary>
	/// Add a zone
	/// </summary>
	/// <param name="zone">
	/// A <see cref="Zone"/>
	/// </param>
	public virtual void AddZone(Zone zone) {
		// Add zone
		currentZones.Add(zone);
		// Update culling mask
		UpdateCullingMask(currentLayerMask);
    }

	/// <summary>
	/// Remove a zone
	/// </summary>
	/// <param name="zone">
	/// A <see cref="Zone"/>
	/// </param>
	public virtual void RemoveZone(Zone zone) {
		// Remove zone
		currentZones.Remove(zone);
		// Update culling mask
		UpdateCullingMask(currentLayerMask);
    }

	/// <summary>
	/// Return the currently active culling mask
	/// </summary>
	public int currentLayerMask {
		// OR of every zone's activeLayers; with no zones the mask is 0. Example: layers 0b0011 and
		// 0b0110 give 0b0111.
		get {
			// Start with no layers
			int layers = 0;
			// Add in all the active layers
			foreach (Zone zone in currentZones) {
				// OR ignores duplicates, so overlapping zones that share layers do not change the
				// result.
				layers |= zone.activeLayers.value;
			}
			// Return the actual culling mask
			return layers;
		}
	}
}
