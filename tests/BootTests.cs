/*
 * Drives the game from a cold start with frame and look commands, checking that the loading text
 * climbs from 0% and that the menu then appears with its controllers registered.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class BootTests : GameTest
{
    public BootTests() : base(false) { }

    [Fact]
    public void LoadingCountsUpThenTheGameShowsTheMenu()
    {
        string first = Run("frames 2", "look");
        Assert.Contains("LoadingText: \"LOADING: 0%\"", first);
        // After 160 frames the loading percentage has to lie between 25 and 40.
        int percent = int.Parse(Regex.Match(Run("frames 160", "look"), @"LOADING: (\d+)%").Groups[1].Value);
        Assert.InRange(percent, 25, 40);
        string game = Run("frames 345", "look");
        Assert.Contains("GameController register!", game);
        Assert.Contains("BuildingPopUp register!", game);
        Assert.Contains("Showing: MenuView", game);
        Assert.Contains("NewGameButton: button", game);
    }
}
