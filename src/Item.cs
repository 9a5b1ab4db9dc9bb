using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// Hand, Inventory, Ground
public delegate void onItemStateChange( ITEM_STATE state, Item item );

/// <summary>
/// Base for anything that can lie on the ground, be held or sit in the inventory. Setting itemState
/// sets up physics, pickability and visibility for that place.
/// </summary>
public class Item : Base
{
	[Header("BASE ITEM VARIABLES")]
	//---------------------------------------------------
	public Sprite                   itemImage;

	// Name of an item
	public string                   itemName;

	// Can player pick this object from ground?
	public bool                     isPickable;

	// Needs Rigid body for later
	public Rigidbody                body;

	// Can be stacked in inventory?
	public bool isStackable;

	// What kind of items needed to make this one
	// "ItemName", "Amount"
	public string[] craftingItemNames; 
	/// <summary>
	/// Paired by index with craftingItemNames, so it must be at least as long. Start reads both
	/// with the same index.
	/// </summary>
	public int[] craftingItemAmount;


	// Is this item dragable? Or can player just drop it from inventory
	public bool isDragable = true;

	// Is this item available for crafting
	public bool isCraftable = true;
	//---------------------------------------------------

	// used to store states
	// Used for state machine
	protected ITEM_STATE             _itemState;

	// Stack data
	public int stackAmount = 1;
	/// <summary>
	/// Cap for stackAmount. With the default of 1, CanStack is always false, so stacking needs this
	/// raised.
	/// </summary>
	public int MAX_STACK_AMOUNT = 1;

	// table to store ingridients. Some items needs multiple items to be made
	// "Amount of ingridient", "ingridient's name" pair
	private List<Requirements> itemNeeded = new List<Requirements>();





	
	// Is this item in inventory?
	private bool _isInInventory;


	// Seters and geters
	//---------------------------------------------------------
	// Use Seter and Geter in order to handle item state in proper way
	public virtual ITEM_STATE itemState
	{
		get{ return _itemState; }
		// Each branch sets up the body and visibility before the state is stored. Subclasses call
		// this first and then adjust on top. Any other value is stored with no setup.
		set
		{
			// If it is on the ground	
			if(value == ITEM_STATE.GROUND)
			{
				// Then it is pickable
				isPickable              = true;

				// It need body
				body.useGravity         = true;

				// Change item's parent to null
				this.transform.parent   = null;

				// One by one it is unlocks it's components 
				baseObject.SetActive( true );

				// Off kinematic to prevent line from body component
				body.isKinematic        = false;


			}else if(value == ITEM_STATE.HAND)// if it is in hand
			{
				// we don't need to force user click on item to pick it up 
				// again

				// Don't need body
				body.useGravity         = false;

				// Turned on to handle collision
				body.isKinematic = true;

				// can't pick in hands
				isPickable              = false;

				// Done after position of mesh is handled
				baseObject.SetActive( true );


			}else if(value == ITEM_STATE.INVENTORY) // if it is in inventory
			{
				// Disable all components... One by One
				// I prefere one by one since some object need comletely diffrent
				// states and this way it is easy to control over them.

				isPickable              = false;
				// Hidden and kinematic so the item neither falls nor collides while parented under
				// the inventory.
				baseObject.SetActive(false);
				body.useGravity         = false;
				body.isKinematic        = true;

				// This bow changes it's parent from player to inventory
				// Why? - Because player handles position corection of bow
				// That makes me do this shit
				this.transform.parent   = Inventory.instance.inventoryParentObject;
			}

			// Done after item was connfigured
			_itemState = value;

		}
	}

	// Inventory stater
	//-------------------------------------------------------
	public bool isInInventory
	{
		get{ return _isInInventory; }
		set
		{

			if(value == true){ // If item is in inventory

				// disable all components, becuse it is not pre-made
				baseObject.SetActive( false );

				// Every move into the inventory writes a save, so this runs once per pickup.
				SaveGameManager.instance.Save();


			}else{
				baseObject.SetActive( true );

			}

		_isInInventory = value;
		}
	}
	//-------------------------------------------------------

	// Seters and geters end
	//---------------------------------------------------
	public override void Start(){
		base.Start();
	
		// Go thru all item requirements that needed to make this item
		for(int i = 0; i < craftingItemNames.Length; i++)
		{
			// Temp requirements holder
			Requirements temp = new Requirements();
			// A shorter amounts array throws here.
			temp.amount = craftingItemAmount[i];
			temp.name = craftingItemNames[i];

			// Add them to list
			itemNeeded.Add( temp );
		}
	}

	// Convert List to array and return it
	public Requirements[] GetRequirements(){
		
		// Callers get a new array each call, so resizing it or replacing its slots leaves
		// itemNeeded untouched.
		Requirements[] temp = new Requirements[itemNeeded.Count];
		for(int i = 0; i < itemNeeded.Count; i++){

			temp[i] = itemNeeded[i];
		}
		
		return temp;
	}

	public bool CanStack(){
		// A non-stackable item never stacks, whatever the amounts.
		if(isStackable && stackAmount < MAX_STACK_AMOUNT){ return true; }
	
		return false;
	}

	public bool CanDropStack(){
		// A stack never drops below one. The last unit goes as the item itself.
		if(stackAmount > 1){ return true; }
		return false;
	}
	
	public void AddToStack(){
		// Ignored when the stack is full. Check CanStack first if the caller must know.
		if(CanStack()){ stackAmount++; }
	}
	
	public void DropFromStack(){
		if(CanDropStack()){ stackAmount--; }
	}

	// What should item do when it is in hand
	public virtual void OnActive(){	

	}
	// When item is dropped
	public virtual void OnLetGo(){

	}

	public virtual void OnHold(){

	}

	/// <summary>
	/// Empty by default. Food overrides it to feed the player and remove the item.
	/// </summary>
	public virtual void OnAction(){

	}
	// This called when item was dropped. So...  OnLetGo() calls this
	public virtual void OnDeActive(){

	}
	// When Item is in open water
	void OnCollisionEnter( Collision coll ){
	
		// If it hit bottom of sea - kill it
		if(coll.collider.gameObject.tag == "BottomSea"){ Destroy(this.gameObject); }
	}
}

public enum ITEM_STATE
{
    GROUND,
    HAND,
    INVENTORY
};
