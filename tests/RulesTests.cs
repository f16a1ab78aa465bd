/*
 * Tests the game rules through the static DataHolder, whose players, MaxPlayers and chairs each
 * test overwrites, so tests must run one at a time. Seat builds the table for the scoring tests,
 * and Outcomes reduces the score report to one outcome word per player, in seat order.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The rules that play rests on: levels, elements, the player count, the standings and the scoring.
/// </summary>
public class RulesTests
{
    [Fact]
    public void ChangeValueByStopsAtBothBounds()
    {
        var level = new Type(Element.FIRE, 10);
        // Landing exactly on 0 returns false, asking to go below 0 returns true and stays at 0,
        // and overshooting clamps to 10 and returns false.
        Assert.False(level.ChangeValueBy(-10));
        Assert.Equal(0, level.value);
        Assert.True(level.ChangeValueBy(-1));
        Assert.Equal(0, level.value);
        Assert.False(level.ChangeValueBy(13));
        Assert.Equal(10, level.value);
    }

    [Fact]
    public void GetIndexGivesHealAtMinusOneTheListInOrderAndNullBeyond()
    {
        // -1 is the one out-of-list index that maps to an element, while 6 and -2 give null.
        Assert.Same(Element.HEAL, Element.GetIndex(-1));
        for (int i = 0; i < Element.numberElements; i++)
        {
            Assert.Same(Element.list[i], Element.GetIndex(i));
        }
        Assert.Null(Element.GetIndex(6));
        Assert.Null(Element.GetIndex(-2));
    }

    [Fact]
    public void MaxPlayersIgnoresNegativesAndKeepsPlayersWhenGrowing()
    {
        DataHolder.players = new[] { new Player("Ann", 0), new Player("Bob", 1) };
        DataHolder.MaxPlayers = 2;
        // A negative count is ignored; growing to 4 keeps existing players in place and leaves the
        // new seats null.
        DataHolder.MaxPlayers = -1;
        Assert.Equal(2, DataHolder.MaxPlayers);
        DataHolder.MaxPlayers = 4;
        Assert.Equal(4, DataHolder.players.Length);
        Assert.Equal("Bob", DataHolder.players[1].name);
        Assert.Null(DataHolder.players[3]);
    }

    [Fact]
    public void PrintPointsListsHighestFirstTiesByNumberAndFlagsOneHundred()
    {
        DataHolder.players = new[] { new Player("Ann", 0, 5), new Player("Cy", 2, 7), new Player("Bob", 1, 7) };
        DataHolder.MaxPlayers = 3;
        // The leading "F" means no player has 100 points; Bob precedes Cy on the 7-point tie by
        // his lower player number, not by array order.
        Assert.Equal("F\n\nPlayer : <color=#000000>Bob</color> has 7 points\nPlayer : <color=#000000>Cy</color> has 7 points"
            + "\nPlayer : <color=#000000>Ann</color> has 5 points", DataHolder.PrintPoints());
        DataHolder.players = new[] { new Player("Ann", 0, 5), new Player("Bob", 1, 100) };
        DataHolder.MaxPlayers = 2;
        Assert.StartsWith("T\n\nPlayer : <color=#000000>Bob</color> has 100 points", DataHolder.PrintPoints());
    }

    [Fact]
    public void ScorePlayersClaimsALonePickNotAnEqualPairAndHealsTheHealChair()
    {
        // Player 0 alone picks chair 1, players 1 and 2 share chair 2, and player 3 sits on chair
        // 0, the heal chair.
        Player[] players = Seat(4, 1, 2, 2, 0);
        Element lone = DataHolder.chairs[1].elem;
        for (int i = 0; i < 2; i++)
        {
            // Lowering player 3's level first lets the heal show as a rise to 9, against an
            // untouched element still at 10.
            players[3].Lose(lone);
        }
        string report = DataHolder.ScorePlayers();
        Assert.Equal(new[] { 10, 0, 0, 0 }, System.Array.ConvertAll(players, p => p.points));
        Assert.Equal(8, players[0].GetElemValue(lone));
        Assert.Equal(8, players[1].GetElemValue(DataHolder.chairs[2].elem));
        Assert.Equal(new[] { 9, 10 }, new[] { players[3].GetElemValue(lone), players[3].GetElemValue(Other(lone)) });
        Assert.Equal(new[] { "claimed", "could not claim", "could not claim", "healed" }, Outcomes(report));
    }

    [Fact]
    public void ScorePlayersLetsAStrictlyHigherLevelBreakAnEarlierTie()
    {
        Player[] players = Seat(3, 1, 1, 1);
        // Players 0 and 1 tie at a lowered level, and player 2, strictly higher, still claims
        // after them.
        players[0].Lose(DataHolder.chairs[1].elem);
        players[1].Lose(DataHolder.chairs[1].elem);
        string report = DataHolder.ScorePlayers();
        Assert.Equal(new[] { 0, 0, 10 }, System.Array.ConvertAll(players, p => p.points));
        Assert.Equal(new[] { "could not claim", "could not claim", "claimed" }, Outcomes(report));
    }

    /// <summary>
    /// Players at full levels, each on the chair given, around one heal chair and random others.
    /// </summary>
    static Player[] Seat(int count, params int[] choices)
    {
        var players = new Player[count];
        var chairs = new ColorControl[count];
        for (int i = 0; i < count; i++)
        {
            players[i] = new Player("", i);
            chairs[i] = new GameObject().AddComponent<ColorControl>();
            chairs[i].particles = chairs[i].gameObject.AddComponent<ParticleSystem>();
            // Only chair 0 gets the flag, making it the heal chair.
            chairs[i].SetController(null, i, i == 0);
        }
        DataHolder.players = players;
        // Setting MaxPlayers can replace the players array, so choices go through
        // DataHolder.players and that array is returned.
        DataHolder.MaxPlayers = count;
        DataHolder.chairs = chairs;
        for (int i = 0; i < count; i++)
        {
            DataHolder.players[i].choice = choices[i];
        }
        return DataHolder.players;
    }

    static Element Other(Element element)
    {
        return Element.list[0] == element ? Element.list[1] : Element.list[0];
    }

    static string[] Outcomes(string report)
    {
        // Sections are split on blank lines, and a section with no outcome word yields an empty
        // string.
        return System.Array.ConvertAll(report.Split("\n\n"), line => System.Text.RegularExpressions.Regex.Match(line, "healed|could not claim|claimed").Value);
    }
}
