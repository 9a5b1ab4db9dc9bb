/*
 * Checks building with the Hammer and Crowbar in a new save named Alpha. A ghost part follows the
 * aim and changes colour and state with where it may stand. It is placed only once its materials
 * are paid for, and each placement or removal rewrites the part Count in Alpha.json. The
 * lower-level tests call BuildController, Buildable and the collider detector directly, to pin
 * down how rotation wraps and which state changes are allowed.
 */
using System.IO;
using System.Linq;
using SimpleJSON;
using UnityEngine;
using Xunit;

public class BuildTests : GameTest
{
    public BuildTests()
    {
        NewGame("Alpha");
    }

    /// <summary>
    /// Finds the current ghost as the first active Buildable on layer 2, Unity's Ignore Raycast
    /// layer, and yields null when there is none.
    /// </summary>
    static Buildable Ghost()
    {
        return Host.Objects().Select(o => o.GetComponent<Buildable>()).FirstOrDefault(b => b != null && b.gameObject.layer == 2 && b.gameObject.activeInHierarchy);
    }

    [Fact]
    public void TheHammerPlacesAPartWhereItMayStandAndPaysForIt()
    {
        Give("Hammer");
        Assert.Contains("Showing: GameView, BuildingPopUp", Run("frames 2", "look"));
        Assert.Equal(BUILDABLE_STATE.FREE, Ghost().currentState);
        Assert.Equal(Color.green, Ghost().buildingMesh.material.color);
        Assert.Equal(new Vector3(0, 0, 2), Ghost().transform.position);

        // With no WoodPile the action is refused with a message saying the Raft needs 2, and the
        // part count stays at the 4 a new game starts with.
        string refused = Run("down ActionButton", "up", "look");
        Assert.Contains("Not enought materials to build: Raft    Needed:2 - WoodPile", refused);
        Assert.Equal(4, Parts().Length);

        // The two WoodPile stack in slot (0,1) next to the Hammer. Placing the Raft uses both, so
        // that slot empties and the saved Count goes from 4 to 5.
        Give("WoodPile");
        Give("WoodPile");
        Run("down ActionButton", "up", "frames 2");
        Assert.Equal(5, Parts().Length);
        Buildable placed = Parts().Single(p => p.transform.position == new Vector3(0, 0, 2));
        Assert.Equal(BUILDABLE_STATE.PLACED, placed.currentState);
        Assert.Equal("Empty Slot", Inventory.instance.GetItem(0, 1).itemName);
        Assert.Equal("5", JSON.Parse(Read("Alpha.json"))["Count"].Value);

        // Dragging the look stick moves the ghost to (-2, 0, 0), where a part already stands, so
        // it turns OCCUPED and red. The action then places nothing and leaves the two WoodPile
        // unspent.
        Run("down LookKnob", "move 1470 200", "frames 28", "up", "frames 1");
        Assert.Equal(new Vector3(-2, 0, 0), Ghost().transform.position);
        Assert.Equal(BUILDABLE_STATE.OCCUPED, Ghost().currentState);
        Assert.Equal(Color.red, Ghost().buildingMesh.material.color);
        Give("WoodPile");
        Give("WoodPile");
        Run("down ActionButton", "up", "frames 2");
        Assert.Equal(5, Parts().Length);
        Assert.Equal(2, Inventory.instance.GetItem(0, 1).stackAmount);
    }

    [Fact]
    public void AGameLoadedAtTheStartWithTheHammerHeldListsEveryPart()
    {
        Give("Hammer");
        Run("key Escape");
        Boot();
        // Loading straight from the menu with the Hammer in hand must still fill the build list
        // with all three parts.
        Assert.Contains("Showing: GameView, BuildingPopUp", Run("click LoadGameButton", "click SaveRow(Clone)", "click LoadButton", "frames 2", "look"));
        Assert.Equal(new[] { "Raft", "Fillar", "CampFire" }, Host.Objects().Where(o => o.name == "BuildRow(Clone)" && o.activeInHierarchy)
            .Select(o => o.GetComponent<ScrollItemBuildable>().itemName_str));
    }

    [Fact]
    public void NothingIsPlacedOrPaidForOnceTheGhostIsGone()
    {
        Give("Hammer");
        // Four WoodPile pay for two Raft placements of 2 each.
        for (int i = 0; i < 4; i++) Give("WoodPile");
        Run("frames 2", "down ActionButton", "up", "frames 2");
        Assert.Equal(BUILDABLE_STATE.FREE, Ghost().currentState);
        // Standing off the raft at z 5 removes the ghost, so the second action leaves the last two
        // WoodPile and Count at 5.
        Player.transform.position = new Vector3(0, 0, 5);
        Run("frames 2", "down ActionButton", "up", "frames 2");
        Assert.Equal(2, Inventory.instance.GetItem(0, 1).stackAmount);
        Assert.Equal("5", JSON.Parse(Read("Alpha.json"))["Count"].Value);
        // Back on the raft, a ghost is there again and the part is placed.
        Player.transform.position = Vector3.zero;
        Run("frames 2", "down ActionButton", "up", "frames 2");
        Assert.Equal("6", JSON.Parse(Read("Alpha.json"))["Count"].Value);
    }

    [Fact]
    public void PickedPartsRotateAndStackOnTop()
    {
        Give("Hammer");
        Give("WoodPile");
        Give("WoodPile");
        // The second build row selects the Fillar, and RotateRight turns it to 90 degrees before
        // the ghost appears.
        Run("frames 1", "click BuildRow(Clone)#2", "click RotateRightButton", "frames 2");
        Assert.Equal("Fillar", BuildController.instance.currentSelected.itemName);
        Player.transform.position = new Vector3(0, 0, -2.5f);
        Run("frames 2");
        Buildable ghost = Ghost();
        Assert.Equal("Fillar", ghost.itemName);
        Assert.Equal(BUILDABLE_STATE.FREE, ghost.currentState);
        Assert.Equal(90, ghost.transform.eulerAngles.y, 1);
        Run("down ActionButton", "up", "frames 1");
        Assert.Contains(Parts(), p => p.itemName == "Fillar" && p.transform.position == new Vector3(0, -0.05f, 0));
    }

    [Fact]
    public void RotationStepsByNinetyAndWraps()
    {
        BuildController build = BuildController.instance;
        // From 0, RotateLeft gives 270 and RotateRight adds 90 to reach 360 without wrapping. Only
        // the next step wraps, to 90. Selecting a part resets the rotation to 0.
        build.RotateLeft();
        Assert.Equal(270, build.currentRotation);
        build.RotateRight();
        Assert.Equal(360, build.currentRotation);
        build.RotateRight();
        Assert.Equal(90, build.currentRotation);
        build.SelectItem("Fillar");
        Assert.Equal(0, build.currentRotation);
    }

    [Fact]
    public void APartIsPlacedOnlyFromFreeAndNotWhileItOverlaps()
    {
        // A fresh part refuses PLACED, and refuses FREE while its detector reports a collision. It
        // reaches PLACED only through SetThisAsASolidObject, and once placed it ignores a switch
        // to OCCUPED.
        Buildable part = (Buildable)ItemHolder.instance.GetNewItem("Raft");
        part.currentState = BUILDABLE_STATE.PLACED;
        Assert.Equal(BUILDABLE_STATE.OCCUPED, part.currentState);
        part.colliderDetector.isColliding = true;
        part.currentState = BUILDABLE_STATE.FREE;
        Assert.Equal(BUILDABLE_STATE.OCCUPED, part.currentState);
        part.colliderDetector.isColliding = false;
        part.SetThisAsASolidObject();
        Assert.Equal(BUILDABLE_STATE.PLACED, part.currentState);
        part.currentState = BUILDABLE_STATE.OCCUPED;
        Assert.Equal(BUILDABLE_STATE.PLACED, part.currentState);
    }

    [Fact]
    public void TheDetectorDoesNotSeeOtherGhosts()
    {
        // Two unplaced Raft ghosts half a unit apart must not count as colliding with each other.
        Buildable ghost = (Buildable)ItemHolder.instance.GetNewItem("Raft");
        Buildable other = (Buildable)ItemHolder.instance.GetNewItem("Raft");
        other.transform.position = new Vector3(10, 0, 0);
        ghost.transform.position = new Vector3(10, 0, 0.5f);
        Run("frames 2");
        Assert.False(ghost.colliderDetector.isColliding);
    }

    [Fact]
    public void TheCrowbarRemovesTheAimedPart()
    {
        Give("Crowbar");
        // Aiming down at the raft highlights the part at the origin green.
        Run("down LookKnob", "move 1670 0", "frames 50", "up", "frames 1");
        Buildable aimed = Parts().Single(p => p.buildingMesh.material.color == Color.green);
        Assert.Equal(Vector3.zero, aimed.transform.position);
        // Looking away at the sky drops the highlight, and the action removes nothing.
        Run("down LookKnob", "move 1670 1080", "frames 100", "up", "frames 1", "down ActionButton", "up", "frames 1");
        Assert.Equal(aimed.startColor, aimed.buildingMesh.material.color);
        Assert.Equal(4, Parts().Length);
        Run("down LookKnob", "move 1670 0", "frames 100", "up", "frames 1");
        Run("down ActionButton", "up", "frames 1");
        // The removed part is destroyed, so Unity's overloaded equality reports it as null, and
        // the saved Count drops from 4 to 3.
        Assert.True(aimed == null);
        Assert.Equal(3, Parts().Length);
        Assert.Equal("3", JSON.Parse(Read("Alpha.json"))["Count"].Value);
    }
}
