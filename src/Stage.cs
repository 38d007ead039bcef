/*
 * Gathers every Building under the stage, active or not, in Setup and passes rebuild, warp and
 * pause calls on to each of them. It also counts destroyed buildings to add score and to report
 * the destroyed share.
 */
using UnityEngine;
using UI = FlailRider.UI;

/// <summary>
/// One stage of the city: counts its destroyed buildings and passes warps and pauses on to them.
/// </summary>
public class Stage : MonoBehaviour {
	public Color destroyedBuildingColor = Color.white;

	private Building[] buildings;
	private int destroyedCount;
	private GameManager game;

	public void Setup(){
		game = GameManager.Instance;
		buildings = GetComponentsInChildren<Building> (true);
		foreach (Building b in buildings) {
			b.Setup ();
		}
	}

	public void OnBuildingDestroyed(string tag){
		destroyedCount++;
		// The building's tag indexes game.buildingProperties, so every building tag needs an entry
		// there.
		game.AddScore (game.buildingProperties[tag].score);
		// The 100f makes the division float: with 12 buildings and 2 destroyed, this sends 16.67.
		UI.Instance.UpdatePercentDestroyed (100f * destroyedCount / buildings.Length);
	}

	public void Rebuild(){
		foreach (Building b in buildings) {
			b.Rebuild ();
		}
		// The count restarts with the rebuild, so the share starts again from 0.
		destroyedCount = 0;
	}

	public void WarpIn(float duration){
		foreach (Building b in buildings) {
			b.WarpIn (duration);
		}
	}

	public void WarpOut(float duration){
		foreach (Building b in buildings) {
			b.WarpOut (duration);
		}
	}

	public void Pause(){
		foreach (Building b in buildings) {
			b.Pause ();
		}
	}

	public void Resume(){
		foreach (Building b in buildings) {
			b.Resume ();
		}
	}
}
