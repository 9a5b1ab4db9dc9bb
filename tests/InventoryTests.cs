/*
 * Exercises the 6 by 5 inventory grid of a new game through slot taps, drags and direct calls. It
 * covers which taps equip an item, how drags swap or drop it, how like items stack, what a full
 * grid does, and how crafting checks and spends materials across several stacks.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class InventoryTests : GameTest
{
    public InventoryTests()
    {
        NewGame("Alpha");
    }

    static Inventory Bag { get { return Inventory.instance; } }

    [Fact]
    public void TapSelectsInColumnZeroDragSwapsAndDragOutDrops()
    {
        Give("Cup");
        Give("Crowbar");
        // Only column 0 equips: tapping Slot0_1 puts the Crowbar in the camera hand, while tapping
        // Slot1_1 leaves it held.
        Run("down Slot0_1", "up");
        Assert.Equal("Crowbar", Player.currentItem.itemName);
        Assert.Same(CameraController.instance.cameraHand, Player.currentItem.transform.parent);
        Run("down Slot1_1", "up");
        Assert.Equal("Crowbar", Player.currentItem.itemName);

        // Dragging the held Crowbar to another column-0 slot moves it without unequipping it.
        Run("down Slot0_1", "move Slot0_3", "up");
        Assert.Equal("Crowbar", Bag.GetItem(0, 3).itemName);
        Assert.Equal("Empty Slot", Bag.GetItem(0, 1).itemName);
        Assert.Equal("Crowbar", Player.currentItem.itemName);

        Item cup = Bag.GetItem(0, 0);
        // Releasing over screen point (960, 800), off the grid, drops the Cup to the ground and
        // unparents it.
        Run("down Slot0_0", "move 960 800", "up");
        Assert.Equal("Empty Slot", Bag.GetItem(0, 0).itemName);
        Assert.Equal(ITEM_STATE.GROUND, cup.itemState);
        Assert.Null(cup.transform.parent);

        // It lies on the raft; one dropped over the water sinks and is gone at the sea bottom.
        Item wet = Give("Cup");
        // At z 0.5 the player stands over water. After 200 frames the first Cup rests on the raft
        // at height 0.15, while the second one has been destroyed.
        Player.transform.position = new Vector3(0, 0, 0.5f);
        Run("frames 1", "down Slot0_0", "move 960 800", "up", "frames 200");
        Assert.Equal(0.15f, cup.transform.position.y, 2);
        Assert.True(wet == null);
    }

    [Fact]
    public void SameStackableItemsStackUpToTheirMaximum()
    {
        Item kept = Give("WoodPile");
        // The second WoodPile merges into the first and is destroyed, leaving a stack of 2 that
        // shows as Count0_0.
        Item picked = Give("WoodPile");
        Host.Frames(1);
        Assert.True(picked == null);
        Assert.Equal(2, kept.stackAmount);
        Assert.Contains("Count0_0: \"2\"", Run("look"));
        // Nine more make 11, so the first stack stops at 10 and 1 spills into (0,1). Cups do not
        // stack, so the two Cups land in (0,2) and (0,3).
        for (int i = 0; i < 9; i++) Give("WoodPile");
        Assert.Equal(10, Bag.GetItem(0, 0).stackAmount);
        Assert.Equal(1, Bag.GetItem(0, 1).stackAmount);
        Give("Cup");
        Give("Cup");
        Assert.Equal("Cup", Bag.GetItem(0, 3).itemName);
    }

    [Fact]
    public void AFullGridLeavesTheItemOut()
    {
        // Thirty Cups fill all 6 by 5 slots, so the thirty-first is left out.
        for (int i = 0; i < 30; i++) Give("Cup");
        Item extra = Give("Cup");
        Assert.NotEqual(ITEM_STATE.INVENTORY, extra.itemState);
    }

    [Fact]
    public void CraftingShowsTheRecipeAndTakesTheMaterials()
    {
        Give("WoodPile");
        // One WoodPile alone leaves CraftButton off. Adding two Plastic enables it, and crafting
        // puts the Hammer where the WoodPile was and leaves 1 Plastic.
        string look = Run("click InventoryButton", "frames 1", "click Hammer", "look");
        Assert.Contains("CraftName: \"Hammer\"", look);
        Assert.Contains("Needed0: [WoodPile]", look);
        Assert.Contains("NeededCount1: \"1\"", look);
        Assert.Contains("CraftButton: button (off)", look);
        Give("Plastic");
        Give("Plastic");
        Assert.Contains("CraftButton: button\n", Run("click Hammer", "look"));
        Run("click CraftButton");
        Assert.Equal("Hammer", Bag.GetItem(0, 0).itemName);
        Assert.Equal("Plastic", Bag.GetItem(0, 1).itemName);
        Assert.Equal(1, Bag.GetItem(0, 1).stackAmount);
        Assert.Contains("CraftButton: button (off)", Run("look"));
        Assert.Contains("Showing: GameView, BuildingPopUp\n", Run("click CloseInventoryButton", "look"));
        Assert.Contains("InventoryPopUp", Run("click InventoryButton", "look"));
    }

    [Fact]
    public void CraftingCountsWholeStacksAndNeedsThemAll()
    {
        for (int i = 0; i < 12; i++) Give("WoodPile");
        // Requirements are counted across stacks, here 10 plus 2, so 12 passes and 13 fails.
        Assert.True(Bag.HasEnoughItemToCraft(new[] { new Requirements { name = "WoodPile", amount = 12 } }));
        Assert.False(Bag.HasEnoughItemToCraft(new[] { new Requirements { name = "WoodPile", amount = 13 } }));
        Give("Plastic");
        // With one Plastic the Crowbar is not crafted and nothing is spent. With two it is: slot
        // (0,0) goes from 10 to 9 and the Crowbar takes the Plastic's slot (0,2).
        Bag.Craft("Crowbar", true);
        Assert.Equal(10, Bag.GetItem(0, 0).stackAmount);
        Assert.Equal("Plastic", Bag.GetItem(0, 2).itemName);
        Give("Plastic");
        Bag.Craft("Crowbar", true);
        Assert.Equal(9, Bag.GetItem(0, 0).stackAmount);
        Assert.Equal("Crowbar", Bag.GetItem(0, 2).itemName);
    }
}
