/*
 * Checks the save system from the menu down to the files. New saves write Alpha.json and add the
 * name to saves.json, and names are validated. The list keeps a fixed key order, and loading
 * restores the parts, the player and the inventory. Death, deletion and pausing each change the
 * files, which the tests read straight from dir.
 */
using System.IO;
using System.Linq;
using SimpleJSON;
using UnityEngine;
using Xunit;

public class SaveTests : GameTest
{
    [Fact]
    public void NewGameWritesTheSaveAndStartsOnTheRaft()
    {
        // The player is moved away first, so the later check that a new game puts it back at the
        // origin proves something.
        Player.transform.position = new Vector3(3, 0, 3);
        string look = NewGame("Alpha") + Run("look");
        Assert.True(File.Exists(Path.Combine(dir, "Alpha.json")));
        Assert.Equal("Alpha", JSON.Parse(Read("saves.json"))["0"].Value);
        Assert.Contains("Showing: GameView", look);
        Assert.Contains("HPText: \"100%\"", look);
        Assert.Contains("HungerText: \"100%\"", look);
        Assert.Contains("ThirstText: \"100%\"", look);
        Host.Frames(2);
        // The starting raft is 4 placed parts, and the item in slot (0,0) is held in hand.
        Assert.Equal(4, Parts().Count(p => p.currentState == BUILDABLE_STATE.PLACED));
        Assert.Equal(Vector3.zero, Player.transform.position);
        Assert.Same(Inventory.instance.GetItem(0, 0), Player.currentItem);
        Assert.Equal(ITEM_STATE.HAND, Player.currentItem.itemState);
    }

    [Fact]
    public void AnEmptyOrTakenNameMakesNoSave()
    {
        // Creating a save with an empty name shows an error and writes no saves.json at all.
        Assert.Contains("InfoText: \"Name can't be empty\"", Run("click NewGameButton", "type NameInput", "click CreateButton", "look"));
        Assert.Contains("Showing: MenuView\n", Run("click CloseNewGameButton", "look"));
        Assert.False(File.Exists(Path.Combine(dir, "saves.json")));
        NewGame("Alpha");
        Run("key Escape", "click MenuButton");
        // Reusing Alpha is refused, and the list keeps a count of 1.
        Assert.Contains("InfoText: \"Save already exists\"", NewGame("Alpha") + Run("look"));
        Assert.Equal("1", JSON.Parse(Read("saves.json"))["count"].Value);
    }

    [Fact]
    public void SavesJsonListsTheNewestFirstAndDeleteRewritesIt()
    {
        SaveGameManager saves = SaveGameManager.instance;
        saves.CreateNewSave("a");
        saves.CreateNewSave("b");
        saves.CreateNewSave("c");
        // Each new name takes key 0 and the name already there moves to the end: a, then b a, then
        // c a b. Deleting rewrites the file with count first and the rest renumbered from 0. The
        // strings are compared exactly, so key order and spacing matter.
        Assert.Equal("{\"0\":\"c\", \"1\":\"a\", \"2\":\"b\", \"count\":\"3\"}", Read("saves.json").Trim());
        saves.DeleteSave("a");
        Assert.Equal("{\"count\":\"2\", \"0\":\"b\", \"1\":\"c\"}", Read("saves.json").Trim());
        // The current save moves to c, and to empty once no save is left.
        Assert.Equal("c", saves.currentSaveName);
        Assert.Equal("c", PlayerPrefs.GetString("CurrentSave"));
        saves.DeleteSave("c");
        Assert.Equal("empty", saves.currentSaveName);
        Assert.Equal("empty", PlayerPrefs.GetString("CurrentSave"));
    }

    [Fact]
    public void AGeneratedIdIsNeverThePlaceholder()
    {
        Serializable part = new GameObject("Part").AddComponent<Serializable>();
        part.shouldSerialize = true;
        // The id is reset before each registration, so 20000 generated ids are each checked
        // against id.
        for (int i = 0; i < 20000; i++)
        {
            part.uniqueID = "id";
            SaveGameManager.instance.AddSerializableObject(part);
            Assert.NotEqual("id", part.uniqueID);
        }
    }

    [Fact]
    public void LoadPutsBackThePartsThePlayerAndTheInventory()
    {
        NewGame("Alpha");
        Give("WoodPile");
        Give("WoodPile");
        Give("Cup");
        Buildable part = (Buildable)ItemHolder.instance.GetNewItem("Fillar");
        part.transform.position = new Vector3(0, 0, 3);
        part.SetThisAsASolidObject();
        Player.HP = 60;
        Player.hunger = 40.5f;
        Player.transform.position = new Vector3(1.26f, 0, 0.33f);
        Run("key Escape", "click MenuButton");
        // HP and the inventory are reset after saving, so the loaded values can only have come
        // from Alpha.json.
        Player.HP = 100;
        Inventory.instance.Initialize();

        string load = Run("click LoadGameButton", "look");
        // LoadButton stays off until a save row is chosen.
        Assert.Contains("LoadButton: button (off)", load);
        Run("click SaveRow(Clone)", "click LoadButton", "frames 1");
        // The 4 starting parts plus the Fillar make 5.
        Assert.Equal(5, Parts().Length);
        Assert.Contains(Parts(), p => p.itemName == "Fillar" && p.transform.position == new Vector3(0, 0, 3));
        Assert.Equal(60, Player.HP);
        Assert.Equal(40.5f, Player.hunger, 2);
        Assert.Equal(new Vector3(1.26f, 0, 0.33f), Player.transform.position);
        Assert.Equal("WoodPile", Inventory.instance.GetItem(0, 0).itemName);
        Assert.Equal(2, Inventory.instance.GetItem(0, 0).stackAmount);
        Assert.Equal("Cup", Inventory.instance.GetItem(0, 1).itemName);
        Assert.Contains("Count0_0: \"2\"", Run("look"));
    }

    [Fact]
    public void APartBuiltAfterALoadComesBackAtTheNextLoad()
    {
        NewGame("Alpha");
        Run("key Escape", "click MenuButton", "click LoadGameButton", "click SaveRow(Clone)", "click LoadButton", "frames 1");
        // The Fillar is built after a load, so this checks that parts added to a loaded game are
        // saved too.
        Buildable part = (Buildable)ItemHolder.instance.GetNewItem("Fillar");
        part.transform.position = new Vector3(0, 0, 3);
        part.SetThisAsASolidObject();
        Run("key Escape", "click MenuButton", "click LoadGameButton", "click SaveRow(Clone)", "click LoadButton", "frames 1");
        Assert.Equal(5, Parts().Length);
        Assert.Contains(Parts(), p => p.itemName == "Fillar");
        // The counter tallies generated ids only: a static-id object leaving keeps every part.
        SaveGameManager.instance.RemoveSerializableObject(Player);
        Assert.Equal("5", JSON.Parse(Read("Alpha.json"))["Count"].Value);
    }

    [Fact]
    public void ASaveLostToDeathLeavesTheListAndItsNameCanBeTakenAgain()
    {
        NewGame("Alpha");
        Run("key Escape", "click MenuButton", "click LoadGameButton", "click SaveRow(Clone)", "click LoadButton");
        // Death deletes the save, so the load list is empty and Alpha can be created again and
        // shows up in the list.
        Player.TakeDamage(100);
        string look = Run("click DeadMenuButton", "click LoadGameButton", "frames 1", "look");
        Assert.Contains("LoadButton: button (off)", look);
        Assert.DoesNotContain("SaveName", look);
        NewGame("Alpha");
        Assert.Contains("SaveName: \"Alpha\"", Run("key Escape", "click MenuButton", "click LoadGameButton", "look"));
    }

    [Fact]
    public void DeleteRemovesTheFileTheRowAndTheName()
    {
        NewGame("Alpha");
        // Delete removes the file and the name and clears the row list.
        Run("key Escape", "click MenuButton", "click LoadGameButton", "click SaveRow(Clone)", "click DeleteButton", "frames 1");
        Assert.False(File.Exists(Path.Combine(dir, "Alpha.json")));
        Assert.Equal("0", JSON.Parse(Read("saves.json"))["count"].Value);
        string look = Run("look");
        Assert.DoesNotContain("SaveName", look);
        Assert.Contains("LoadButton: button (off)", look);
    }

    [Fact]
    public void PauseSavesAndStopsTimeThenContinueOrMenu()
    {
        NewGame("Alpha");
        // Deleting Alpha.json first means its return proves that pausing saved. The 300 frames let
        // items spawn so that the menu's clearing can be seen.
        File.Delete(Path.Combine(dir, "Alpha.json"));
        Host.Frames(300);
        Assert.True(WaterItemSpawner.instance.transform.childCount > 0);
        Assert.Contains("Showing: GameView, PausePopUp", Run("key Escape", "look"));
        Assert.Equal(0, Time.timeScale);
        Assert.True(File.Exists(Path.Combine(dir, "Alpha.json")));
        Run("click ContinueButton");
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("Showing: MenuView", Run("key Escape", "click MenuButton", "frames 1", "look"));
        Assert.Equal(0, WaterItemSpawner.instance.transform.childCount);
    }
}
