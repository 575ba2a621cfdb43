using UnityEngine;

/// <summary>
/// Light component that disables itself when no zones are active
/// </summary>
public class CulledLight : CulledObject {
	/// <summary>
	/// Starts with culling mask 0, so the light affects no layers until a zone is added.
	/// </summary>
	void Start() {
		// Disable light
		light.cullingMask = 0;
		// Make collider a trigger
		collider.isTrigger = true;
		light.renderMode = LightRenderMode.Auto;
	}

	/// <summary>
	/// The light lights exactly the union of layers of the zones it is in.
	/// </summary>
	protected override void UpdateCullingMask(LayerMask mask) {
		light.cullingMask = mask;
    }
}
