/*
 * Cooks food placed on the fire: when the placed item has a Food component, a coroutine waits its
 * cookingTime and then marks it COOKED.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CampFire : Interactive
{
    Food foodItem;
    public float firePower;

    public override void OnPlaceItem()
    {
         foodItem = currentItem.GetComponent<Food>();
     
         if(foodItem != null)    
             StartCoroutine(Cooking());
    }

    IEnumerator Cooking()   
    {
      yield return new WaitForSeconds(foodItem.cookingTime);
      foodItem.cookState = COOKABLE_STATE.COOKED;
    }

    public override void OnRetriveItem()
    {
        // Taking the item off stops the timer, so food removed early stays uncooked.
        StopAllCoroutines();
        foodItem = null;        
    }
}
