/*
 * These tests play the game through Program.Open and Program.Run, then check the returned screen
 * text and the state in DataHolder. Program and DataHolder keep static state, so each test starts
 * with Open, directly or through Play. Play opens StartScene, sets the player count and clicks
 * Start, which leaves MainScene built and started. Later commands rely on that order.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// One test for each thing a player does, played on the example's scenes as a user would.
/// </summary>
public class PlayTests
{
    [Fact]
    public void OpeningSetsUpOnePlayerPerSlotColouredFromItsImage()
    {
        string screen = Program.Open();
        // There are six players, one per slot, even though only two are counted at the start.
        Assert.Equal(6, DataHolder.players.Length);
        Assert.Equal("Player 6", DataHolder.players[5].name);
        Assert.Equal(new Color32(255, 225, 25, 255), DataHolder.players[5].playerColor);
        Assert.Equal(2, DataHolder.MaxPlayers);
        // Only the two counted slots are listed.
        Assert.Equal("Players: 2\nSlot 1: Player 1 #E6194BFF\nSlot 2: Player 2 #3CB44BFF\n", screen);
    }

    [Fact]
    public void TheSliderSetsTheCountAndShowsThatManySlots()
    {
        Program.Open();
        string screen = Program.Run("players 4");
        Assert.Equal(4, DataHolder.MaxPlayers);
        Assert.StartsWith("Players: 4\n", screen);
        Assert.Contains("Slot 4:", screen);
        Assert.DoesNotContain("Slot 5:", screen);
    }

    [Fact]
    public void ANameIsKeptAndAnEmptiedFieldFallsBack()
    {
        Program.Open();
        Assert.Contains("Slot 2: Bob ", Program.Run("name 2 Bob"));
        // Emptying the field brings back the slot's default name.
        Assert.Contains("Slot 2: Player 2 ", Program.Run("name 2"));
    }

    [Fact]
    public void TheRulesOpenAndClose()
    {
        Program.Open();
        string screen = Program.Run("rules");
        Assert.Contains("Rules:\nMagical Chairs is a game", screen);
        Assert.Contains("Usage cost: 2, Heal amount: 3", screen);
        Assert.DoesNotContain("Rules:", Program.Run("close"));
    }

    [Fact]
    public void PlaySeatsOneChairPerPlayerAroundTheHealChair()
    {
        // Chairs stand 90 degrees apart. Chair i is at (90i+90) % 360, so chair 3 is at 0. Gravity
        // is -0.5 + 0.2 times the element's index, so index 2 gives -0.2 + ... = -0.1.
        string screen = Play(4);
        Assert.Contains("Chair 0 at 90 degrees: Health #40FF40FF #808080FF\n", screen);
        for (int i = 1; i < 4; i++)
        {
            Element element = DataHolder.chairs[i].elem;
            Assert.Contains("Chair " + i + " at " + (90 * i + 90) % 360 + " degrees: " + element.type + " " + DataHolder.HexColor(element.color)
                + "FF #808080FF, particles with gravity " + (-0.5f + 0.2f * Element.list.IndexOf(element)).ToString("0.##") + "\n", screen);
        }
        Player first = DataHolder.players[0];
        Assert.StartsWith("Turn: " + first.name + " " + DataHolder.HexColor(first.playerColor) + "FF\nLight: 10 (100%)\n", screen);
        Assert.Contains("Points: 0\n", screen);
    }

    [Fact]
    public void AClickSelectsAChairAndFadesTheOthersButNotThroughTheUI()
    {
        Play(3);
        Program.Run("click 1");
        // The click over the UI must leave chair 1 selected and the other chairs faded.
        string screen = Program.Run("click ui");
        Assert.True(DataHolder.chairs[1].isSelected);
        Assert.Contains("Chair 0 at 90 degrees: Health #40FF4030 #80808030\n", screen);
    }

    [Fact]
    public void ConfirmRecordsThePickOrSaysWhatIsMissing()
    {
        Play(2);
        // Confirming without a selected chair only gives a message.
        Assert.Contains("Must select a chair", Program.Run("confirm"));
        Player first = DataHolder.players[0];
        Program.Run("click 1");
        Assert.StartsWith("Turn: " + DataHolder.players[1].name + " ", Program.Run("confirm"));
        Assert.Equal(1, first.choice);
        // With no players, confirming opens the standings panel with the reason.
        Play(0);
        Assert.Contains("Standings:\nMust have players", Program.Run("confirm"));
    }

    [Fact]
    public void TheLastConfirmScoresTheRound()
    {
        // The first player takes chair 1 and the second takes chair 0, the heal chair. Only the
        // first scores, 10 points.
        Play(2);
        Player first = DataHolder.players[0];
        Player second = DataHolder.players[1];
        Program.Run("click 1");
        Program.Run("confirm");
        Program.Run("click 0");
        string screen = Program.Run("confirm");
        Assert.Equal(10, first.points);
        Assert.Contains(first.name + "</color>, with 0 points, chose ", screen);
        Assert.Contains("Player <color=#008000>claimed</color> the seat", screen);
        Assert.Contains("Player <color=#80ff80>healed</color>\n\nPlayer : <color=" + DataHolder.HexColor(first.playerColor) + ">" + first.name
            + "</color> has 10 points\nPlayer : <color=" + DataHolder.HexColor(second.playerColor) + ">" + second.name + "</color> has 0 points", screen);
        Assert.Same(Element.HEAL, DataHolder.chairs[0].elem);
    }

    [Fact]
    public void StandingsCloseAndAtOneHundredPointsTheGameStartsAgain()
    {
        Play(2);
        string screen = "";
        // Each round adds points, and "ok" must close the standings. Once a player reaches 100
        // points, the GAME COMPLETE screen appears.
        for (int round = 0; round < 100 && !screen.Contains("GAME COMPLETE"); round++)
        {
            Program.Run("click 1");
            Program.Run("confirm");
            Program.Run("click 0");
            screen = Program.Run("confirm");
            Assert.DoesNotContain("Standings:", Program.Run("ok"));
        }
        Assert.Contains("GAME COMPLETE", screen);
        // A second of frames later the game is back in StartScene, and the count of 2 is kept.
        Assert.StartsWith("Players: 2\n", Program.Run("wait 1"));
        Play(2);
        Assert.StartsWith("Players: 2\n", Program.Run("menu"));
    }

    [Fact]
    public void ThePlatformTurnsTenDegreesASecond()
    {
        Play(2);
        // A chair's parent holds its angle, and that holder's parent is the platform.
        Transform platform = DataHolder.chairs[0].transform.parent.parent;
        float before = platform.localRotation.eulerAngles.y;
        Program.Run("wait 3");
        // Three seconds, 150 frames, must turn the platform 30 degrees, checked to three decimals.
        Assert.Equal(30f, platform.localRotation.eulerAngles.y - before, 3);
    }

    [Fact]
    public void RecolouringGivesEachPartItsOwnCopyOfTheMaterial()
    {
        Play(2);
        ColorControl chair = DataHolder.chairs[1];
        Program.Run("recolor 1");
        Assert.NotEqual((Color32)Color.gray, chair.C2);
        Assert.All(Materials(chair), m => Assert.Equal(chair.C2, (Color32)m.GetColor("_Color2")));
        chair.ColorChange(new Color32(1, 2, 3, 255), new Color32(4, 5, 6, 255));
        // Each of the three parts must now hold its own material.
        Assert.Equal(3, Materials(chair).Distinct().Count());
        Assert.All(Materials(chair), m => Assert.Equal(new Color32(4, 5, 6, 255), (Color32)m.GetColor("_Color2")));
    }

    [Fact]
    public void LevelsListEachPlayersSixLevels()
    {
        Program.Open();
        Program.Run("name 1 Ann");
        Assert.StartsWith("Number of players: 2\n>Ann{10, 10, 10, 10, 10, 10}\n>Player 2{10, 10, 10, 10, 10, 10}\n", Program.Run("levels"));
    }

    /// <summary>
    /// This leaves MainScene built for the given number of players and returns its first screen.
    /// </summary>
    static string Play(int players)
    {
        Program.Open();
        Program.Run("players " + players);
        return Program.Run("play");
    }

    static Material[] Materials(ColorControl chair)
    {
        return Enumerable.Range(0, chair.transform.childCount).Select(i => chair.transform.GetChild(i).GetComponent<Renderer>().material).ToArray();
    }
}
