/*
 * Describes one vehicle and controls how it looks. All of its MeshRenderers, gathered in Awake
 * including inactive ones, share one material and one visibility flag. Its specialFX particle
 * systems start or stop together.
 */
using UnityEngine;

/// <summary>
/// One selectable vehicle: its store id, class, lock state, look and special effects.
/// </summary>
public class VehicleID : MonoBehaviour {
	public int id;
	public int vehicleClass;
	public bool unlocked;
	public ParticleSystem[] specialFX;

	private MeshRenderer[] renderers;

	void Awake(){
		renderers = GetComponentsInChildren<MeshRenderer> (true);
	}

	public void SetMaterial(Material material){
		foreach (MeshRenderer r in renderers) {
			r.sharedMaterial = material;
		}
	}

	public void ToggleVisibility(){
		// Reads only the first renderer, so it needs at least one MeshRenderer and treats that
		// renderer's flag as the flag of all.
		SetVisibility (!renderers[0].enabled);
	}

	public void SetVisibility(bool visible){
		foreach (MeshRenderer r in renderers) {
			r.enabled = visible;
		}
	}

	public void SetSpecialFX(bool on){
		foreach (ParticleSystem fx in specialFX) {
			if (on) {
				fx.Play ();
			} else {
				fx.Stop ();
			}
		}
	}
}
