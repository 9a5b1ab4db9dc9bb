using UnityEngine;

/// <summary>
/// Food eaten from the inventory. Its cook state decides the image, the texture and how much it
/// feeds.
/// </summary>
public class Food : ActionItem 
{
	// Image if cooked
	public Sprite cookedImage;
	// Image while cooking
	public Sprite rawImage;
	public Texture rawTexture;
	public Texture cookedTexture;
	// How many seconds to cook?
	public float cookingTime;	
	// How many fire power needed to put out fire to start cooking
	public float needFirePower;

	// Amount of food to add to stomach
	public int cookedFoodAmount = 20;
	public int rawFoodAmount = 6;
	/// <summary>
	/// Holds what OnAction feeds. It changes only when cookState is set to COOKED or RAW, so
	/// editing rawFoodAmount or cookedFoodAmount alone doesn't change it.
	/// </summary>
	private int foodAmount = 6;
	// Current cook state
	private COOKABLE_STATE _cookState;

	public virtual COOKABLE_STATE cookState
	{
		get{ return _cookState; }
		// Only COOKED and RAW change the visuals and the amount. Any other value leaves them as
		// they were.
		set
		{
			// if food is cooked - set cooked texture, image and ammount
			if(value == COOKABLE_STATE.COOKED)
			{
				itemImage               = cookedImage;
				foodAmount              = cookedFoodAmount;
				// Reset to white so the material tint doesn't colour the new texture.
				itemMeshRenderer.material.color = Color.white;
				itemMeshRenderer.material.SetTexture( "_MainTex", cookedTexture );
			}else if(value == COOKABLE_STATE.RAW)// else - raw texture, image and amount
			{
				itemImage               = rawImage;
				foodAmount              = rawFoodAmount;
				itemMeshRenderer.material.color = Color.white;
				itemMeshRenderer.material.SetTexture( "_MainTex", rawTexture );
			}
			_cookState = value;
			
		}
	}
	// Eat the food
	public override void OnAction(){
		
		// Put hand up when reatch in mouth to eat
		PlayerBehaviour.instance.character_state = CHARACTER_STATE.ANIM_ACTION;
		
		// Add to stomach
		PlayerBehaviour.instance.AddFood(foodAmount);
		
		// Remove from inventory after eaten
		Inventory.instance.DeleteItem( this );
	}

}

public enum COOKABLE_STATE
{
    RAW,
    COOKED
};
