/*
 * Follows one Hook through a whole cycle in a new game. Holding the action fills the crosshair.
 * Release throws the hook free of the hand until it rests still beyond z 2. Ground items dropped
 * on it become its children, and a second press reels it back and empties the catch into the
 * inventory.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HookTests : GameTest
{
    [Fact]
    public void TheHookChargesFliesCatchesAndReelsIn()
    {
        NewGame("Alpha");
        Hook hook = (Hook)Give("Hook");
        string charging = Run("down ActionButton", "frames 50", "look");
        Assert.Contains("Crosshair: [Crosshair] fill 0.5", charging);
        Run("up", "frames 60");
        Assert.Null(hook.transform.parent);
        Assert.True(hook.transform.position.z > 2);
        Assert.Equal(Vector3.zero, hook.body.velocity);
        Assert.DoesNotContain("Crosshair", Run("look"));

        // This WoodPile sits in slot (0,1), so the caught stack of 3 merges into it to make 4.
        Give("WoodPile");
        foreach (string name in new[] { "WoodPile", "Plastic", "Cup" })
        {
            Item caught = ItemHolder.instance.GetNewItem(name);
            caught.stackAmount = 3;
            caught.transform.position = hook.transform.position;
            caught.itemState = ITEM_STATE.GROUND;
        }
        Run("frames 2");
        Assert.Equal(3, hook.transform.childCount);
        Run("down ActionButton", "frames 60", "up");
        Assert.Equal(4, Inventory.instance.GetItem(0, 1).stackAmount);
        Assert.Equal(new[] { "Cup", "Plastic" }, new[] { Inventory.instance.GetItem(0, 2).itemName, Inventory.instance.GetItem(0, 3).itemName }.OrderBy(n => n));
        Assert.Same(CameraController.instance.cameraHand, hook.transform.parent);
    }
}
