/*
 * Covers the systems around play. These are the sensitivity options and how they persist in
 * PlayerPrefs, menu music, interstitial timing, the frame-time label and quitting, and player data
 * parsing. It also checks small helpers for encryption, hashing, vector parsing, JSON, visibility
 * and the character model. Most tests start from the menu with no save.
 */
using System.IO;
using System.Linq;
using SimpleJSON;
using UnityEngine;
using Xunit;

public class MiscTests : GameTest
{
    [Fact]
    public void OptionsStoreTheSensitivityAndKeepItAfterARestart()
    {
        Assert.Equal(80, CameraController.instance.rotationSpeedX);
        // A slider value of 0.5 gives an X speed of 60 and 0.25 gives a Y speed of 30, so both
        // speeds are 120 times the slider value. The X speed is stored under Sx.
        Run("click OptionsButton", "click SensitivityButton", "slide SliderX 0.5", "slide SliderY 0.25", "click ApplyButton");
        Assert.Equal(60, PlayerPrefs.GetFloat("Sx"));
        Assert.Equal(30, CameraController.instance.rotationSpeedY);
        Run("click BackButton");
        NewGame("Alpha");
        Run("down LookKnob", "move 1870 200", "frames 10");
        // Sx 60 a second, over the 9 steps after the stick is first read.
        Assert.Equal(60 * 0.02f * 9, CameraController.instance.transform.eulerAngles.y, 1);
        // After a fresh boot the stored 60 replaces the default 80, and the slider shows 0.50
        // again.
        Boot();
        Assert.Equal(60, CameraController.instance.rotationSpeedX);
        Assert.Contains("SliderX: slider 0.50", Run("click OptionsButton", "click SensitivityButton", "look"));
    }

    [Fact]
    public void AMenuClipPlaysAndAnotherWhenItEnds()
    {
        Assert.Contains("Playing MenuMusic", output.ToString());
        // No clip starts in the next 2999 frames, and exactly one starts in the following 3001,
        // since splitting on Playing yields two pieces.
        Assert.DoesNotContain("Playing", Run("frames 2999"));
        Assert.Equal(2, Run("frames 3001").Split("Playing").Length);
    }

    [Fact]
    public void AnInterstitialShowsOnEveryOtherPauseAndDuringPlay()
    {
        // A delay of 1 lets the in-game interstitial appear within 101 frames. Three pieces after
        // the split means it was requested twice.
        AdManager.instance.inGameAdDelay = 1;
        string play = NewGame("Alpha") + Run("frames 101");
        Assert.Equal(3, play.Split("YOUR_INGAME_INTERSTITIAL_AD_UNIT_ID").Length);
        // Three pauses request the menu interstitial twice, once for every other pause.
        string pauses = Run("key Escape", "click ContinueButton", "key Escape", "click ContinueButton", "key Escape");
        Assert.Equal(3, pauses.Split("YOUR_MENU_INTERSTITIAL_AD_UNIT_ID").Length);
        Assert.DoesNotContain("INGAME", Run("click MenuButton", "frames 100"));
        // Reloading the Loading scene must still leave a single AdManager.
        Host.Load("Loading");
        Host.Frames(1);
        Assert.Single(Host.Objects(), o => o.GetComponent<AdManager>() != null);
    }

    [Fact]
    public void TheFpsLabelIsColouredAndQuitStopsTheProgram()
    {
        NewGame("Alpha");
        Run("key Escape", "frames 100");
        var label = Host.Labels().Single();
        // After 100 paused frames the label reads 20 ms a frame, which it colours green.
        Assert.Equal("20.0 ms (50 fps)", label.Key);
        Assert.Equal(Color.green, label.Value);
        Run("click MenuButton", "click QuitButton");
        Assert.True(Host.quit);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void PlayerDataIsSetOnlyFromANonEmptyObject()
    {
        PlayerController player = PlayerController.instance;
        // Only a non-empty JSON object is accepted. An empty object, an empty string or a bare
        // number returns false and keeps the earlier values.
        Assert.True(player.SetPlayerData("{\"name\":\"A\",\"money\":5,\"level\":2}"));
        Assert.False(player.SetPlayerData("{}"));
        Assert.False(player.SetPlayerData(""));
        Assert.False(player.SetPlayerData("5"));
        Assert.Equal("A", player.GetPlayerName());
        Assert.Equal(5, player.GetPlayerMoney());
        Assert.Equal(2, player.GetPlayerLevel());
        Assert.True(File.Exists(Path.Combine(dir, "PlayerModel.json")));
        Assert.True(File.Exists(Path.Combine(dir, "CharacterModel.json")));
    }

    [Fact]
    public void TheLibrariesDoTheirWork()
    {
        // EncryptDecrypt is its own inverse, so applying it twice gives back the input.
        string secret = CryptData.EncryptDecrypt("{\"a\":1}");
        Assert.NotEqual("{\"a\":1}", secret);
        Assert.Equal("{\"a\":1}", CryptData.EncryptDecrypt(secret));
        Assert.Equal("900150983cd24fb0d6963f7d28e17f72", MD5.Md5Sum("abc"));
        Assert.Equal(new Vector3(1.5f, 0, -3), Serializable.StringToVector3("(1.5, 0, -3)"));

        JSONNode node = JSON.Parse("{\"a\":[1,\"x\\\"y\\n\"], \"b\":{\"c\":\"d\"}}");
        Assert.Equal("x\"y\n", node["a"][1].Value);
        Assert.Equal("d", node["b"]["c"].Value);
        // SimpleJSON writes numbers back as strings and spaces out array items, so its output
        // differs from the parsed text.
        Assert.Equal("{\"a\":[ \"1\", \"x\\\"y\\n\" ], \"b\":{\"c\":\"d\"}}", node.ToString());
        Assert.True(node["missing"] == null);
        // A key holding an escaped quote survives ToJSON and a second parse.
        Assert.Equal("d", JSON.Parse(JSON.Parse("{\"b\\\"\":\"d\"}").ToJSON(0))["b\""].Value);

        Camera camera = Camera.main;
        GameObject box = new GameObject("Box");
        Renderer renderer = box.AddComponent<MeshRenderer>();
        box.transform.position = camera.transform.position + camera.transform.forward * 5;
        // The box is visible 5 units in front of the main camera and not 5 units behind it.
        Assert.True(renderer.IsVisibleFrom(camera));
        box.transform.position = camera.transform.position - camera.transform.forward * 5;
        Assert.False(renderer.IsVisibleFrom(camera));

        CharacterModelData characters = (CharacterModelData)MVCEngine.modelManager.getModel(CharacterModel.NAME).GetData();
        Assert.False(characters.characters[VariableLibary.CHARACTER_NAMES.NINJA].prefab.activeSelf);
        Assert.Equal(2, characters.characters.Count);

        Assert.Contains("Click on the Credits", Run("click LinkText"));
        Assert.Contains("OpenURL: fb://page/000000000000000", Run("click FacebookButton"));
    }
}
