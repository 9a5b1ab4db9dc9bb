using UnityEngine;

/// <summary>
/// Item floating on the water. The first time it reaches the ground it drifts; after any pickup it
/// stays still.
/// </summary>
public class OnWaterItem : ActionItem 
{
	// was picked before?
	public bool wasPicked;

	public override ITEM_STATE itemState{
		get{
			return base.itemState;	
		}
		set{
			base.itemState = value;

			// Runs after the base setter and turns its gravity back off. The drift speed is 1 to 2
			// along -z.
			if(value == ITEM_STATE.GROUND && !wasPicked){ // If it was on the ground
				body.useGravity = false;
				// turn off this
				groundCollider.enabled = false;
				
				// turn on this
				handCollider.enabled = true;

				// Set movement for an item
				body.velocity = -Vector3.forward * Random.Range(1f, 2f);

	
			}else if(value == ITEM_STATE.GROUND && wasPicked){
				// I it was picked before - just don't move it.
				body.useGravity = false;
				
				// Turn off this
				groundCollider.enabled = false;
				
				// Turn on this
				handCollider.enabled = true;

				// Set velocity to zero
				body.velocity = Vector3.zero;

			}

			// Once set, later ground drops stay still and touching the player no longer adds it to
			// the inventory.
			if(value == ITEM_STATE.HAND || value == ITEM_STATE.INVENTORY){
				wasPicked = true;
			}

		}
	}

	// When Item hits Ground collider
	void OnTriggerEnter( Collider coll ){
	
		// If player touches an item that was not picked before
		if(coll.gameObject.tag == "Player" && !wasPicked){

			// Add to inventory
			Inventory.instance.AddItemToInventory( this );

		}
		// The Destroy tag removes the item whether or not it was picked.
		if(coll.gameObject.tag == "Destroy"){ 

			Destroy( this.gameObject ); 

		}
	}

}
