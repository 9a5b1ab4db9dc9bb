using UnityEngine;
using System.Collections;

/// <summary>
/// Spawns random items on the water while the game is in the GAME state, keeping each one as a
/// child so StopSpawning can clear them.
/// </summary>
public class WaterItemSpawner : MonoBehaviour 
{
	public static WaterItemSpawner instance;
	// Object of sea/water
	public GameObject waterObject;
	
	// Array to hold item names over water
	public string[] itemNames;

	// Wait before generation next object
	public float timeBeetwenSpawn = 4f;

	void Awake(){  instance = this; }

	// Starts spawning water items
	// If you start it - items will start falling\re-spawen from start over
	// and over untill Stops spawning method called
	public void StartSpawning(){
	
		// Each call starts another loop, and StopSpawning ends all of them.
		StartCoroutine( Spawn() );

	}

	// Generats items and push them to ground
	IEnumerator Spawn(){
	
		// The state is checked before the wait, so a change during the wait still spawns one more
		// item.
		while(GameController.instance.gameState == GAME_STATE.GAME){

			// Wait untill next spawn
			yield return new WaitForSeconds( timeBeetwenSpawn );

			// Gen new item by name from available array
			Item temp = ItemHolder.instance.GetNewItem( itemNames[Random.Range(0, itemNames.Length)] );
			

			// Move it abave water
			temp.gameObject.transform.position = new Vector3(
														  	MapController.instance.defaultSpawnPoint.position.x + Random.Range(-32,32), 
															MapController.instance.waterHeight, 
														  	MapController.instance.defaultSpawnPoint.position.z + Random.Range(30,60));
			
			// put it on the ground
			temp.itemState = ITEM_STATE.GROUND;

			// Make it child object to clean up after
			temp.gameObject.transform.parent = this.gameObject.transform;
		}
	}
	// Stops spawning and removes spawned items
	public void StopSpawning(){
		// Loops stop first so no new child appears during cleanup. Destroy is deferred, so
		// childCount doesn't shrink while looping.
		StopAllCoroutines();

		// Yup - this is cleanup. Not good anyway
		for(int i = 0; i < this.transform.childCount; i++){

			Destroy(this.transform.GetChild(i).gameObject);

		}
	}
}
