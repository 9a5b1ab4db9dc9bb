using System.Globalization;
using UnityEngine;
using SimpleJSON;

/// <summary>
/// The player: walks by the move stick, turns with the camera, uses the held item through the
/// action button, eats, drinks and dies. Saved with the game under its static id.
/// </summary>
public class PlayerBehaviour : CharacterBehaviour
{
    public static PlayerBehaviour instance;

    // The placed part under the player, null over water.
    public GameObject currentRaft;
    public bool isInWater;
    public float buildDistance = 3;

    public Joystic moveJoyistic;
    public Joystic rotationJoyistic;
    public float speed = 4;

    // Shown as percentages; they fall by these amounts each second of play.
    public float hunger = 100;
    public float thirst = 100;
    public float hungerRate = 0.1f;
    public float thirstRate = 0.15f;

    private bool isActionHeld;

    public override void Awake()
    {
        base.Awake();
        instance = this;
        animController = GetComponent<Animator>();
        hasStaticID = true;
        shouldSerialize = true;
        uniqueID = "Player";
    }

    /// <summary>
    /// A new or loaded game starts from here. CreateNewSave and UnloadSave empty the save register,
    /// so the player registers again.
    /// </summary>
    public void Initialize()
    {
        HP = 100;
        hunger = 100;
        thirst = 100;
        isActionHeld = false;
        character_state = CHARACTER_STATE.IDLE;
        Inventory.instance.Initialize();
        SaveGameManager.instance.AddSerializableObject(this);
    }

    public void AddFood(int amount)
    {
        hunger = Mathf.Min(hunger + amount, 100);
        GameView.instance.UpdateView();
    }

    public void AddWater(int amount)
    {
        thirst = Mathf.Min(thirst + amount, 100);
        GameView.instance.UpdateView();
    }

    public override void TakeDamage(int amount)
    {
        if (character_state == CHARACTER_STATE.DEAD)
            return;

        HP = System.Math.Max(HP - amount, 0);
        CameraController.instance.Shake(10);
        GameView.instance.UpdateView();
        if (HP == 0)
        {
            character_state = CHARACTER_STATE.DEAD;
            GameController.instance.CharacterDied(this);
        }
    }

    /// <summary>
    /// The cell's item becomes the held one; the one held before goes back to the inventory,
    /// unless it has left it.
    /// </summary>
    public void SelectItem(int x, int y)
    {
        Item item = Inventory.instance.GetItem(x, y);
        if (item == currentItem)
            return;

        if (currentItem != null && currentItem.itemState == ITEM_STATE.HAND)
        {
            currentItem.OnDeActive();
            currentItem.itemState = ITEM_STATE.INVENTORY;
        }

        currentItem = item;
        currentItem.itemState = ITEM_STATE.HAND;
        CameraController.instance.UpdateView();
        currentItem.OnActive();
    }

    public void DropItem()
    {
        Slot slot = SlotManager.instance.currentSelectedSlot;
        currentItem.OnDeActive();
        Inventory.instance.DropItem(slot.x, slot.y);
    }

    /// <summary>
    /// An empty Interactive takes the cell's item; an occupied one gives its item back.
    /// </summary>
    public void InteractWithObject(Interactive interactive, int x, int y)
    {
        if (interactive.CanBePlaced())
        {
            Item item = Inventory.instance.GetItem(x, y);
            if (item.itemName == Inventory.EMPTY_SLOT)
                return;

            Inventory.instance.DropItem(x, y);
            interactive.PlaceItem(item);
        }
        else
        {
            Inventory.instance.AddItemToInventory(interactive.GetItem());
        }
    }

    // The action button: pressed uses the held item, held holds it, released lets it go.
    public void PressAction()
    {
        if (GameController.instance.gameState != GAME_STATE.GAME)
            return;

        isActionHeld = true;
        currentItem.OnAction();
    }

    public void ReleaseAction()
    {
        if (!isActionHeld)
            return;

        isActionHeld = false;
        if (GameController.instance.gameState == GAME_STATE.GAME)
            currentItem.OnLetGo();
    }

    void FixedUpdate()
    {
        if (GameController.instance.gameState != GAME_STATE.GAME || character_state == CHARACTER_STATE.DEAD)
            return;

        hunger = Mathf.Max(hunger - hungerRate * Time.deltaTime, 0);
        thirst = Mathf.Max(thirst - thirstRate * Time.deltaTime, 0);
        GameView.instance.UpdateView();

        if (isActionHeld)
            currentItem.OnHold();

        transform.rotation = Quaternion.Euler(0, CameraController.instance.transform.eulerAngles.y, 0);
        Vector3 move = transform.forward * moveJoyistic.vertical + transform.right * moveJoyistic.horizontal;
        body.velocity = move * speed;
        if (move != Vector3.zero && character_state != CHARACTER_STATE.RUN)
            character_state = CHARACTER_STATE.RUN;
        else if (move == Vector3.zero && character_state == CHARACTER_STATE.RUN)
            character_state = CHARACTER_STATE.IDLE;

        // Looks straight down for the part or the water under the player.
        RaycastHit hit;
        if (Physics.Raycast(transform.position + Vector3.up, Vector3.down, out hit))
        {
            Buildable part = hit.collider.GetComponent<Buildable>();
            if (part != null && part.currentState == BUILDABLE_STATE.PLACED)
            {
                currentRaft = part.gameObject;
                isInWater = false;
            }
            else if (hit.collider.gameObject.tag == "Water")
            {
                currentRaft = null;
                isInWater = true;
            }
        }
    }

    public override void Serialize(JSONClass node)
    {
        node["PlayerHP"] = HP.ToString();
        node["PlayerHunger"] = hunger.ToString(CultureInfo.InvariantCulture);
        node["PlayerThirst"] = thirst.ToString(CultureInfo.InvariantCulture);
        node["PlayerPosition"] = transform.position.ToString("R");
    }

    public override void Deserialize(JSONNode data)
    {
        HP = data["PlayerHP"].AsInt;
        hunger = data["PlayerHunger"].AsFloat;
        thirst = data["PlayerThirst"].AsFloat;
        transform.position = StringToVector3(data["PlayerPosition"]);
        GameView.instance.UpdateView();
    }
}
