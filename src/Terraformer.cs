/*
 * Holds the stages found under it and shows one at a time. Setup fills the stages array, so it
 * must run before Reset or a warp. Reset rebuilds every stage and, with zero duration, warps stage
 * 0 in and the rest out. A warp pauses the game, warps the current stage out and the next in
 * together, and after warpDuration seconds makes the next stage current and resumes.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Owns the stages: sets them up, rebuilds them for a new round and warps from one to the next.
/// </summary>
public class Terraformer : MonoBehaviour {
	public float warpDuration = 1f;

	private Stage[] stages;
	private int current;
	private GameManager game;

	public void Setup(){
		game = GameManager.Instance;
		stages = GetComponentsInChildren<Stage> (true);
		foreach (Stage s in stages) {
			s.Setup ();
		}
	}

	public void Reset(){
		foreach (Stage s in stages) {
			s.Rebuild ();
		}
		current = 0;
		for (int i = 0; i < stages.Length; i++) {
			if (i == current) {
				stages[i].WarpIn (0);
			} else {
				stages[i].WarpOut (0);
			}
		}
	}

	public void Pause(){
		foreach (Stage s in stages) {
			s.Pause ();
		}
	}

	public void Resume(){
		foreach (Stage s in stages) {
			s.Resume ();
		}
	}

	public void WarpToNextStage(){
		StartCoroutine (WarpCoroutine ());
	}

	private IEnumerator WarpCoroutine(){
		game.PauseGameDuringWarp (true);
		// Wraps around: with 3 stages, from index 2 the next is (2 + 1) % 3 = 0.
		int next = (current + 1) % stages.Length;
		stages[current].WarpOut (warpDuration);
		stages[next].WarpIn (warpDuration);
		yield return new WaitForSeconds (warpDuration);
		// current changes only after the wait, once both warps have run their course.
		current = next;
		game.PauseGameDuringWarp (false);
	}
}
