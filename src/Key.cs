/*
 * Makes a key bob around its spawn point. Once the Bear enters its trigger, it is counted in
 * LevelStats when present and in the level manager, then shrinks toward the Bear until it
 * vanishes.
 */
using UnityEngine;

public class Key : MonoBehaviour {
	
	private Vector3 originalLoc;
	private Vector3 newLoc;
	private bool collected = false;
	private GameObject bearTarget;
	private float timer = 0;
	private float speed = 2f;
	private float distance = 1f;
	private GameLevelManager manager;
	
	void Awake () {
		originalLoc = transform.position;
		manager = GameObject.Find("_GAME_LEVEL_MANAGER").GetComponent<GameLevelManager>();
	}
	
	void Update () {
		//Apply hovering
		newLoc = originalLoc;
		// Bobs one unit above and below the spawn height, one cycle about every 3.14 seconds.
		newLoc.y += Mathf.Sin(Time.time * speed) * distance;
		newLoc.z = 0.1f;
		transform.position = newLoc;
		//Key collection
		if(collected){
			timer += Time.deltaTime;
			// Scale falls 10% per frame, so a unit scale (magnitude 1.73) reaches 0.1 after about
			// 28 frames.
			transform.localScale *= .9f;
			transform.position = Vector3.Lerp(originalLoc,bearTarget.transform.position,timer);
			if(transform.localScale.magnitude <= 0.1f){
				gameObject.SetActiveRecursively(false);
			}
		}
	}

	void OnTriggerEnter(Collider collider){
		if(collider.transform.tag == "Bear"){
			//Update the level statistics Keys count
			GameObject level = GameObject.Find("LevelStats");
			if(level != null){
				LevelStatistics stats = level.GetComponent<LevelStatistics>();
				stats.collectedKeys ++;
			}
			transform.collider.enabled = false;
			collected = true;
			bearTarget = collider.gameObject;
			manager.KeyCollected();
		}
	}
}//End
