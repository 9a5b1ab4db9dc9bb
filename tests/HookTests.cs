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

        Item wood = ItemHolder.instance.GetNewItem("WoodPile");
        wood.transform.position = hook.transform.position;
        wood.itemState = ITEM_STATE.GROUND;
        Run("frames 2");
        Assert.Same(hook.transform, wood.transform.parent);
        Run("down ActionButton", "frames 60", "up");
        Assert.Equal("WoodPile", Inventory.instance.GetItem(0, 1).itemName);
        Assert.Same(CameraController.instance.cameraHand, hook.transform.parent);
    }
}
