using UnityEngine;
using FlailRider;

/// <summary>
/// Decides which pickup, if any, a destroyed building drops, and takes it from that type's pool.
/// The pools are its children.
/// </summary>
public class ItemDropManager : MonoBehaviour {
	private static ItemDropManager instance;

	public Item[] items;

	private ObjectPool[] pools;
	private int buildingsDestroyed;

	void Awake(){
		pools = GetComponentsInChildren<ObjectPool> (true);
	}

	public void Reset(bool keepPickups){
		buildingsDestroyed = 0;
		foreach (Item item in items) {
			item.Reset ();
		}
		if (!keepPickups) {
			foreach (ObjectPool pool in pools) {
				pool.Reset ();
			}
		}
	}

	/// <summary>
	/// The first item that may drop and wins its roll drops, so a building drops one pickup at most.
	/// </summary>
	public void OnBuildingDestroyed(Vector3 position, BuildingProperty property){
		buildingsDestroyed++;
		foreach (Item item in items) {
			item.BuildingDestroyed ();
		}
		foreach (Item item in items) {
			if (item.canDrop && item.CanDrop (buildingsDestroyed) && property.CanDrop (item.type)
				&& Random.Range (0f, 100f) < item.baseChance * item.multiplier) {
				Collectable c = GetPool (item.type).GetObject ();
				if (c != null) {
					c.Spawn (position);
					item.Dropped ();
				}
				return;
			}
		}
	}

	private ObjectPool GetPool(ItemTypes type){
		foreach (ObjectPool pool in pools) {
			if (pool.type == type) {
				return pool;
			}
		}
		return null;
	}

	public static ItemDropManager Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType<ItemDropManager> ();
			}
			return instance;
		}
	}
}
