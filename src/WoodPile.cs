/*
 * Halves a wood pile's scale while held in hand and restores full scale in every other state.
 */
using UnityEngine;

public class WoodPile : OnWaterItem 
{
	public override ITEM_STATE itemState{
	get{
			return base.itemState;
		}
	set{
	
		base.itemState = value;
		if(value == ITEM_STATE.HAND){
			this.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);

		}else{
			this.transform.localScale = new Vector3(1,1,1);

		}

		}
	}	
}
