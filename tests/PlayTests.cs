/*
 * Plays a new game named Alpha frame by frame to check the survival loop. This covers HUD bars and
 * messages, hunger and thirst decay, eating and drinking, fishing, drifting pickups, the shark,
 * the movement sticks and weapon hits. The timing checks fit 0.02 s a frame, the 50 fps the
 * frame-time label reports, and frame counts below are turned into seconds on that basis.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests : GameTest
{
    public PlayTests()
    {
        NewGame("Alpha");
    }

    [Fact]
    public void TheHudShowsTheBarsHoldsAMessageAndOpensTheInventory()
    {
        Player.hunger = 57.9f;
        // Damage moves the camera away from its rest position of player plus offset within one
        // frame.
        Player.TakeDamage(20);
        Run("frames 1");
        Assert.NotEqual(Player.transform.position + CameraController.instance.offset, CameraController.instance.transform.position);
        GameView.instance.PushCommunicat("Hello");
        string look = Run("look");
        // HP of 100 minus 20 shows 80%, and hunger of 57.9 shows 57%, so the shown value is
        // truncated rather than rounded.
        Assert.Contains("HPText: \"80%\"", look);
        Assert.Contains("HungerText: \"57%\"", look);
        Assert.Contains("CommunicatText: \"Hello\"", look);
        // The message is still up after 220 frames and gone 60 frames later, so it lasts between
        // 4.4 and 5.6 seconds.
        Assert.Contains("CommunicatText: \"Hello\"", Run("frames 220", "look"));
        Assert.DoesNotContain("CommunicatText", Run("frames 60", "look"));
        Assert.Contains("Showing: GameView, InventoryPopUp", Run("key I", "look"));
        Assert.DoesNotContain("InventoryPopUp", Run("click InventoryButton", "look"));
    }

    [Fact]
    public void HungerAndThirstFallWithTimeButNotBelowZero()
    {
        Player.hunger = 0.001f;
        // 500 frames are 10 seconds. They pull hunger down to 0, where it stops, and take thirst
        // from 100 to about 98.5, roughly 0.15 a second.
        Run("frames 500");
        Assert.Equal(0, Player.hunger);
        Assert.InRange(Player.thirst, 98.4f, 98.6f);
    }

    [Fact]
    public void RawFishFeedsLessThanCookedFishFromTheFire()
    {
        Give("RawFish");
        Give("RawFish");
        Player.hunger = 50;
        // Raw fish adds 6 hunger, taking it from 50 to 56, and eating it empties slot (0,0).
        Run("down ActionButton", "up");
        Assert.Equal(56, Player.hunger, 3);
        Assert.Equal("Empty Slot", Inventory.instance.GetItem(0, 0).itemName);

        CampFire fire = (CampFire)ItemHolder.instance.GetNewItem("CampFire");
        fire.transform.position = new Vector3(0, 0, 0.8f);
        fire.SetThisAsASolidObject();
        Food fish = (Food)Inventory.instance.GetItem(0, 1);
        // Dragging the second fish onto the placed fire parents it to the fire's placeForItem and
        // empties its slot.
        Run("frames 1", "down Slot0_1", "move CampFire(Clone)", "up");
        Assert.Same(fire.placeForItem, fish.transform.parent);
        Assert.Equal("Empty Slot", Inventory.instance.GetItem(0, 1).itemName);
        // The fish is still raw after 200 frames and cooked when taken back after 260, so cooking
        // takes between 4 and 5.2 seconds. The cooked fish returns to the free slot (0,0).
        Run("frames 200");
        Assert.Equal("RawFish", fish.itemImage.name);
        Run("frames 60", "down Slot0_1", "move CampFire(Clone)", "up");
        Assert.Equal("CookedFish", fish.itemImage.name);
        Assert.Equal(COOKABLE_STATE.COOKED, fish.cookState);
        Assert.Same(fish, Inventory.instance.GetItem(0, 0));
        Player.hunger = 50;
        // Cooked fish adds 20 hunger, taking it from 50 to 70, and is used up.
        Run("down Slot0_0", "up", "down ActionButton", "up", "frames 1");
        Assert.Equal(70, Player.hunger, 1);
        Assert.True(fish == null);
    }

    [Fact]
    public void TheCupFillsOverWaterAndIsDrunk()
    {
        Give("Cup");
        Player.thirst = 50;
        // On the raft the action leaves the cup empty. Over the water at z 0.5 it fills the cup,
        // and the next action drinks it for 10 thirst and empties it again.
        Run("down ActionButton", "up");
        Assert.Equal("Cup", Inventory.instance.GetItem(0, 0).itemImage.name);
        Player.transform.position = new Vector3(0, 0, 0.5f);
        Assert.Contains("Icon0_0: [FullCup]", Run("down ActionButton", "up", "look"));
        Run("down ActionButton", "up");
        Assert.Equal(60, Player.thirst, 3);
        Assert.Equal("Cup", Inventory.instance.GetItem(0, 0).itemImage.name);
    }

    [Fact]
    public void HalfTheCastsCatchAFish()
    {
        Give("FishingRod");
        // Each round presses twice, giving 20 casts in all. The wide range of 2 to 18 keeps a half
        // chance from failing by bad luck.
        for (int i = 0; i < 20; i++) Run("down ActionButton", "up", "down ActionButton", "up");
        int fish = Enumerable.Range(0, 6).SelectMany(x => Enumerable.Range(0, 5).Select(y => Inventory.instance.GetItem(x, y))).Count(i => i.itemName == "RawFish");
        Assert.InRange(fish, 2, 18);
    }

    [Fact]
    public void FloatingItemsSpawnDriftAndArePickedUp()
    {
        // 201 frames, just over 4 seconds, bring the first floating item.
        Run("frames 201");
        Item[] floating = WaterItemSpawner.instance.GetComponentsInChildren<Item>();
        Assert.Single(floating);
        Vector3 start = floating[0].transform.position;
        Assert.Contains(floating[0].itemName, new[] { "WoodPile", "Plastic" });
        Run("frames 50");
        // In 50 frames, which is 1 second, the item moves 1 to 2 units toward negative z, matching
        // the speed range checked later.
        Assert.InRange(start.z - floating[0].transform.position.z, 1, 2);
        Player.transform.position = floating[0].transform.position;
        Run("frames 1");
        Assert.Equal(floating[0].itemName, Inventory.instance.GetItem(0, 0).itemName);
        Give("WoodPile");
        // Tapping the column-0 slot that holds WoodPile equips it at half scale.
        Run("down Slot0_" + Enumerable.Range(0, 5).First(y => Inventory.instance.GetItem(0, y).itemName == "WoodPile"), "up");
        Assert.Equal("WoodPile", Player.currentItem.itemName);
        Assert.Equal(0.5f, Player.currentItem.transform.localScale.x, 3);
        // Spawning every 0.02 s fills the water with items, whose drift speeds must all lie
        // between 1 and 2 and must not all be equal.
        WaterItemSpawner.instance.timeBeetwenSpawn = 0.02f;
        Run("frames 220");
        float[] speeds = WaterItemSpawner.instance.GetComponentsInChildren<Item>().Select(i => -i.body.velocity.z).ToArray();
        Assert.All(speeds, s => Assert.InRange(s, 1, 2));
        Assert.True(speeds.Distinct().Count() > 1);
        // Going back to the menu clears every floating item.
        Run("frames 200", "key Escape", "click MenuButton", "frames 1");
        Assert.Equal(0, WaterItemSpawner.instance.transform.childCount);
    }

    [Fact]
    public void TheSharkBitesThePlayerInTheWaterToDeath()
    {
        Player.transform.position = new Vector3(0, 0, 10);
        Run("frames 1");
        Assert.True(Player.isInWater);
        Run("frames 450");
        // Bites take HP away in steps of 20.
        Assert.True(Player.HP < 100 && Player.HP % 20 == 0);
        Run("frames 600", "look");
        Assert.Equal(CHARACTER_STATE.DEAD, Player.character_state);
        Assert.Contains("Showing: GameView, DeadPopUp", Run("look"));
        // Death deletes the save file, and leaving the death screen restores a time scale of 1.
        Assert.False(File.Exists(Path.Combine(dir, "Alpha.json")));
        Assert.Contains("Showing: MenuView", Run("click DeadMenuButton", "look"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void TheSharkGoesRoundTheRaftAndBitesNoOneStandingOnIt()
    {
        Shark shark = Host.Objects().Single(o => o.name == "Shark").GetComponent<Shark>();
        // Once its first roam point is picked, the shark is sent beyond the raft.
        Run("frames 20");
        shark.navMeshPosition.SetDestination(new Vector3(0, 0, -20));
        bool under = false;
        for (int i = 0; i < 600; i++)
        {
            Run("frames 1");
            Vector3 p = shark.transform.position;
            under |= p.x > -3 && p.x < 1 && p.z > -3 && p.z < 1;
        }
        Assert.False(under);
        Assert.True(shark.transform.position.z < -3);
        Assert.Equal(100, Player.HP);
    }

    [Fact]
    public void TheSharkGoesOnRoundACornerOfTheRaftToThePlayerInTheWater()
    {
        // The shark starts far away while the player waits in the water by a raft corner, so
        // within 1500 frames the shark must route around the raft and bite.
        Host.Objects().Single(o => o.name == "Shark").transform.position = new Vector3(23.9f, -0.3f, -26.9f);
        Player.transform.position = new Vector3(-2.3f, 0, 2.6f);
        Run("frames 1500");
        Assert.True(Player.HP < 100);
    }

    [Fact]
    public void TheSticksWalkAndTurnAndTheCameraFollows()
    {
        Run("down MoveKnob", "move 250 400", "frames 50");
        Assert.Equal(CHARACTER_STATE.RUN, Player.character_state);
        // Holding the move stick for 50 frames, which is 1 second, runs the player about 4 units
        // along z. Releasing it returns the player to IDLE.
        Assert.InRange(Player.transform.position.z, 3.8f, 4.1f);
        Run("up", "frames 1");
        Assert.Equal(CHARACTER_STATE.IDLE, Player.character_state);
        Run("down LookKnob", "move 1870 200", "frames 10", "up", "frames 1");
        // Ten frames of the look stick turn the camera 12 to 17 degrees of yaw, and the player
        // follows to within 1 degree.
        Assert.InRange(CameraController.instance.transform.eulerAngles.y, 12, 17);
        Assert.Equal(CameraController.instance.transform.eulerAngles.y, Player.transform.eulerAngles.y, 1);
        Give("Cup");
        Assert.Same(CameraController.instance.cameraHand, Player.currentItem.transform.parent);
        Run("click CameraButton");
        Assert.Equal(CAMERA_MODE.THIRDPERSON, CameraController.instance.currentCamMode);
        // Third person puts the camera at the player plus (0, 10, -5.2) and moves the held item
        // from the camera hand to the arm.
        Assert.Equal(Player.transform.position + new Vector3(0, 10, -5.2f), CameraController.instance.transform.position);
        Assert.Same(Player.arm, Player.currentItem.transform.parent);
    }

    /// <summary>
    /// Adds up the damage it receives so the test can read what the spear dealt.
    /// </summary>
    class Target : Behaviour
    {
        public int taken;
        public override void TakeDamage(int amount) { taken += amount; }
    }

    [Fact]
    public void AWeaponHitsAnEnemyOnlyWhileItAttacks()
    {
        Item spear = Give("Spear");
        GameObject enemy = new GameObject("Dummy") { tag = "Enemy" };
        enemy.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 0.5f);
        Target target = enemy.AddComponent<Target>();
        enemy.transform.position = spear.transform.position;
        // A spear that overlaps the enemy without attacking deals nothing. After the attack starts
        // with the enemy away, bringing the enemy back lands one hit of 10.
        Run("frames 2");
        Assert.Equal(0, target.taken);
        enemy.transform.position = new Vector3(0, 0, 20);
        Run("frames 2", "down ActionButton", "up");
        enemy.transform.position = spear.transform.position;
        Run("frames 2");
        Assert.Equal(10, target.taken);
    }
}
