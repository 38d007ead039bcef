/*
 * Drives one destructible building or tree: it can animate it in and out of the scene, blow it up
 * and restore it. Setup must run before the other methods because it fills renderers, the stage
 * and the game reference they use. StartExploding turns off the collider, starts a
 * white-flash-then-destroyed material swap, applies the per-tag building properties, tells the
 * parent Stage which tag was destroyed and plays the explosion. Rebuild undoes each of those
 * visual changes. Trees, tagged Building_Tree, swap their mesh for a trunk sprite instead of
 * flattening chunks.
 */
using UnityEngine;
using System.Collections;

public class Building : MonoBehaviour {
	public ParticleSystem explosion;
	public BoxCollider boxColl;
	public GameObject chunks;
    public MeshRenderer[] renderers;
    public SpriteRenderer shadowSprite;
	public SpriteRenderer treetrunkSprite;
	public MeshRenderer treeMesh;

	private Stage myStage;
    private ParticleSystem testParticles;
    private GameManager game;

	private Materials materials;

	private Vector3 initialPosition, initialScale;

	/// <summary>
	/// Reads the parent's transform, so this component has to sit on a child object; WarpIn returns
	/// the parent to these rest values and WarpOut flattens it from them.
	/// </summary>
	void Awake(){
		materials = Materials.Instance;
		initialPosition = transform.parent.localPosition;
		initialScale = transform.parent.localScale;
	}


	/// <summary>
	/// If no renderer is on screen, duration becomes 0 so Scale and Move snap at once. Coroutines
	/// cannot start on an inactive object, so in that case the transform is set directly.
	/// </summary>
	public void WarpIn(float duration) {
		//check visibility
		bool visible = false;
		foreach (MeshRenderer r in renderers) {
			if( r.isVisible ) {
				visible = true;
				break;
			}
		}
		if( !visible ) {
			duration = 0;
		}

		if( gameObject.activeInHierarchy ) {
			StartCoroutine( Scale( transform.parent, initialScale, duration ) );
			StartCoroutine( Move( transform.parent, initialPosition, duration ) );
		}
		else {
			transform.parent.localScale = initialScale;
			transform.parent.localPosition = initialPosition;
		}
	}

	public void WarpOut(float duration) {
		//check visibility
		bool visible = false;
		foreach (MeshRenderer r in renderers) {
			if( r.isVisible ) {
				visible = true;
				break;
			}
		}
		if( !visible ) {
			duration = 0;
		}

		if( gameObject.activeInHierarchy ) {
			// Keeps X and Z scale but takes Y to 0, and drops the parent to local y -0.1.
			StartCoroutine( Scale( transform.parent, new Vector3( initialScale.x, 0, initialScale.z ), duration ) );
			StartCoroutine( Move( transform.parent, new Vector3( initialPosition.x, -0.1f, initialPosition.z ), duration ) );
		}
		else {
			transform.parent.localScale = new Vector3( initialScale.x, 0, initialScale.z );
			transform.parent.localPosition = initialPosition - Vector3.up;
		}
	}

	/// <summary>
	/// Clamping elapsedTime makes the last frame land exactly on target. For example, with time 0.5
	/// and frames summing to 0.52, elapsedTime clamps to 0.5 and the Lerp factor is 1.
	/// </summary>
	private IEnumerator Scale( Transform t, Vector3 target, float time ) {
		float elapsedTime = 0;
		Vector3 startScale = t.localScale;
		if( Mathf.Approximately( time, 0 ) ) {
			t.localScale = target;
			yield return null;
		}
		else {
			while( elapsedTime < time ) {
				elapsedTime += Time.deltaTime;
				if (elapsedTime > time) 
					elapsedTime = time;
				
				t.localScale = Vector3.Lerp( startScale, target, elapsedTime / time );
				yield return null;
			}
		}
	}

	private IEnumerator Move( Transform t, Vector3 target, float time ) {
		float elapsedTime = 0;
		Vector3 startPosition = t.localPosition;
		if( Mathf.Approximately( time, 0 ) ){
			t.localPosition = target;
			yield return null;
		}
		else {
			while( elapsedTime < time ) {
				elapsedTime += Time.deltaTime;
				if( elapsedTime > time ) 
					elapsedTime = time;
				t.localPosition = Vector3.Lerp( startPosition, target, elapsedTime / time );
				yield return null;
			}
		}
	}

	/// <summary>
	/// Fields already set in the inspector are kept, except renderers, which is always rebuilt from
	/// the parent's children. Trees have no chunks object, so that lookup is skipped for them.
	/// </summary>
	public void Setup(){
		if (boxColl == null)
			boxColl = GetComponent<BoxCollider> ();
		if( chunks == null ) {
			if( transform.tag != "Building_Tree" ) {
				chunks = transform.parent.FindChild("Frame/Chunks").gameObject;
			}
		}
		if( shadowSprite == null ) {
			shadowSprite = transform.parent.FindChild("shadow").GetComponent<SpriteRenderer>();
		}
		
		renderers = transform.parent.GetComponentsInChildren<MeshRenderer> ();

		if (explosion != null) {
			explosion.gameObject.SetActive( false );
		}
		myStage = GetComponentInParent<Stage> ();
        game = GameManager.Instance;
    }

	public void Pause(){
		if (explosion.isPlaying) {
			explosion.Pause (true);
		}
	}

	public void Resume(){
		if (explosion.isPaused) {
			explosion.Play (true);
		}
	}

	public void ChangeMaterialToWhite(){
		if (tag != "Building_Tree") {
			foreach( MeshRenderer rend in renderers ) {
				rend.sharedMaterial = materials.buildingWhiteflash;
			}
		}
	}

	private void ResetMaterial(){
		foreach (MeshRenderer rend in renderers) {
			rend.sharedMaterial = materials.normal;
		}
	}

	/// <summary>
	/// The collider is disabled first so the building cannot be hit again while it explodes.
	/// </summary>
	public void StartExploding(){
		DisableCollider ();
		explosion.gameObject.SetActive (true);
		StartCoroutine (Wait ());

        game.buildingProperties[tag].DoEffects(this);
		myStage.OnBuildingDestroyed (tag);
		Explode ();

	}

	/// <summary>
	/// WaitForSeconds resumes no earlier than the next frame, so the white material shows for at
	/// least one frame before the destroyed look replaces it.
	/// </summary>
	private IEnumerator Wait(){
		ChangeMaterialToWhite ();

		yield return new WaitForSeconds (0.00015f);

		ChangeMaterialToDestroyed ();

		if (transform.tag == "Building_Tree") {
			treeMesh.enabled = false;
			ShowTreeTrunk ();
		}else {
			// Chunks are squashed to 1% height rather than deactivated; Rebuild restores a scale
			// of 1.
			chunks.transform.localScale = new Vector3 (1, 0.01f, 1);
		}
		shadowSprite.enabled = false;
	}

	private void ChangeMaterialToDestroyed(){
		if (tag != "Building_Tree") {
			foreach (MeshRenderer rend in renderers) {
				rend.sharedMaterial = materials.buildingDestroyed;
				// This sets the colour on the shared material, so every renderer using
				// buildingDestroyed takes the stage's colour.
				rend.sharedMaterial.color = myStage.destroyedBuildingColor;
			}
		}
	}

	private void ShowTreeTrunk(){
		treetrunkSprite.enabled = true;
	}

	private void Explode(){
        game.buildingProperties[tag].PlayExplosionSound(this);

		explosion.Play ();
		// The explosion is started and then paused right away, so one triggered during a pause
		// stays frozen until Resume.
		if (game.Paused)
			explosion.Pause ();
	}	

	/// <summary>
	/// Reverses StartExploding: it stops and hides the explosion, restores chunk scale and the
	/// normal material, and turns the collider and shadow back on. For trees it shows the mesh
	/// again and hides the trunk.
	/// </summary>
	public void Rebuild(){
		gameObject.SetActive (true);
		if (explosion.isPaused || explosion.isPlaying) {
			explosion.Stop(); 
		}
		explosion.gameObject.SetActive (false);

		if (chunks != null) {
			if(transform.tag != "Building_Tree"){
				chunks.SetActive (true);
				chunks.transform.localScale = new Vector3(1,1,1);
				ResetMaterial();
			}
		}
		if (boxColl.enabled == false) {
			boxColl.enabled = true;
		}

		if (shadowSprite.enabled == false) {
			shadowSprite.enabled = true;
		}
		if (transform.tag == "Building_Tree") {
			if(treeMesh.enabled == false){
				treeMesh.enabled = true;
			}
			if (treetrunkSprite != null){
				treetrunkSprite.enabled = false;
			}
		}

	}

	public void DisableCollider(){
		boxColl.enabled = false;
	}
}
