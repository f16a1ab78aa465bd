/*
 * Holds the state shared by both scenes in static fields: the player list, how many players take
 * part, and the chairs of the current game. StartController fills the players and sets MaxPlayers.
 * MainController registers the chairs, then uses ShufflePlayers, ScorePlayers and PrintPoints to
 * run each round. Only the first MaxPlayers entries of the player array take part; the array may
 * hold more.
 */
using UnityEngine;

public static class DataHolder
{
    static int _maxPlayers;
    static int maxPoints = 100;
    static Player[] _players;
    static ColorControl[] _chairs;//chairs holding our colors

    /// <summary>
    /// Negative values are ignored. The array only grows, and it is never shortened, so entries
    /// beyond MaxPlayers survive when the count drops. The setter reads _players.Length, so players
    /// must be assigned first, as StartController.Start does.
    /// </summary>
    public static int MaxPlayers
    {
        get
        {
            return _maxPlayers;
        }
        set
        {

            if (value >= 0)
            {
                if (value > _players.Length)
                {
                    Player[] temp = new Player[value];
                    for (int i = 0; i < _players.Length; i++)
                    {
                        temp[i] = _players[i];
                    }
                    _players = temp;
                }
                _maxPlayers = value;
            }
        }
    }
    public static Player[] players
    {
        get
        {
            return _players;
        }
        set
        {
            // Each entry becomes a new Player built from the given one. A null entry becomes
            // Player("", -1, 0), whose name setter turns the empty alias into "Player 0".
            _players = new Player[value.Length];
            for (int i = 0; i < value.Length; i++)
            {
                if (value[i] != null)
                {
                    _players[i] = new Player(value[i]);
                }
                else
                {
                    _players[i] = new Player("",-1,0);
                }
            }
        }
    }

    public static ColorControl[] chairs
    {
        get
        {
            return _chairs;
        }
        set
        {
            _chairs = new ColorControl[value.Length];
            for (int i = 0; i < value.Length; i++)
            {
                if (value[i] != null)
                {
                    _chairs[i] = value[i];
                }
            }
        }
    }
    public static void ModifyName(int position, string value)
    {
        // An index outside the array is ignored. The Player name setter still replaces an empty
        // value with a default name.
        if (_players != null && position < _players.Length && position >= 0)
        {
            _players[position].name = value;
        }
    }

    public static string HexColor(Color32 value)
    {
        // Alpha is dropped. For example, (255, 26, 0) gives "#FF1A00".
        return "#" + value.r.ToString("X2") + value.g.ToString("X2") + value.b.ToString("X2");
    }

    public static string PrintPlayerElems()
    {
        string ret = "Number of players: " + _maxPlayers;
        for (int i = 0; i < _maxPlayers; i++)
        {
            ret += "\n>" + _players[i].name + "{";
            int[] Values = _players[i].GetElemValues();
            for(int j = 0; j < Element.numberElements; j++)
            {
                ret += Values[j] + ", ";
            }
            // Cuts off the ", " left after the last value before closing the brace.
            ret = ret.Substring(0, ret.Length - 2) + "}";
        }
        return ret;
    }

    public static string PrintPoints()
    {
        if (_players != null)
        {
            // The first character is a flag that MainController reads and removes: "F" by default,
            // and "T" once any player has reached maxPoints (100).
            string ret = "F\n";
            Player[] temp = new Player[_maxPlayers];
            for(int i = 0; i < _maxPlayers; i++)
            {
                temp[i] = _players[i];
            }
            // Players are sorted by points, highest first, and ties are broken by the lower
            // playerNumber. For example, player 2 with 40, player 0 with 40 and player 1 with 55
            // are listed as 1, 0, 2. Only the copy is sorted, so the turn order in _players stays
            // as it is.
            System.Array.Sort(temp, (x, y) => { 
                if(y.points.CompareTo(x.points) == 0)
                {
                    return x.playerNumber.CompareTo(y.playerNumber);
                }
                return y.points.CompareTo(x.points);
            });
            for(int i = 0; i < _maxPlayers; i++)
            {
                ret += "\nPlayer : <color=" + HexColor(temp[i].playerColor) + ">" + temp[i].name + "</color> has " + temp[i].points + " points";
                if(maxPoints <= temp[i].points)
                {
                    ret = "T" + ret.Substring(1);
                }
            }
            return ret;
        }
        return "No players found";
    }

    public static void ShufflePlayers()
    {
        int r;
        Player temp;
        for (int i = 0; i < _maxPlayers; i++)
        {
            // Random.Range with ints excludes the upper bound, so r lies from i to _maxPlayers -
            // 1. This is a Fisher–Yates shuffle of the active players only.
            r = Random.Range(i, _maxPlayers);
            temp = _players[r];
            _players[r] = _players[i];
            _players[i] = temp;
        }
    }

    public static string ScorePlayers()
    {
        string ret = "";
        int[] highValueList = new int[_maxPlayers];
        bool[] foundHighValue = new bool[_maxPlayers];
        bool[] sameHighValue = new bool[_maxPlayers];
        int temp;
        // First pass: for each chair from index 1 up, it finds the highest level among the players
        // who chose that chair for that chair's element, and whether that highest level is shared.
        // Chair 0 is skipped; MainController always makes chair 0 the HEAL chair. The loop runs
        // over indices below MaxPlayers, and MainController creates that many chairs. Example:
        // levels 7, 7 and 9 set the high to 7 and mark it shared, then 9 replaces it and clears
        // the shared mark, so the player with 9 wins. This pass finishes before any Win or Lose
        // call changes a level.
        for (int i = 1; i < _maxPlayers; i++)
        {
            sameHighValue[i] = false;
            foundHighValue[i] = false;
            for (int j = 0; j < _maxPlayers; j++)
            {
                if(_players[j].choice == i)
                {
                    temp = _players[j].GetElemValue(chairs[_players[j].choice].elem);
                    if (!foundHighValue[i])
                    {
                        foundHighValue[i] = true;
                        highValueList[i] = temp;
                    }
                    else if(temp > highValueList[i])
                    {
                        highValueList[i] = temp;
                        sameHighValue[i] = false;
                    }
                    else if(temp == highValueList[i])
                    {
                        sameHighValue[i] = true;
                    }
                }
            }
        }
        // Second pass, in the current player order: it writes each player's report and applies the
        // result. Healing is applied whatever else happens. Otherwise a player wins only with the
        // untied highest level, and every other player who chose that chair pays the usage cost
        // through Lose.
        for(int i = 0; i < _maxPlayers; i++)
        {
            if(i > 0)
            {
                ret += "\n\n";
            }
            ret += "Order Position (" + (i + 1) + ") : <color=" + HexColor(players[i].playerColor) + ">" + players[i].name + "</color>, with " + players[i].points + 
                " points, chose <color=" + HexColor(chairs[players[i].choice].elem.color) + ">" + chairs[players[i].choice].elem.type
                + " seat " + players[i].choice + "</color> with " + players[i].GetElemValue(chairs[players[i].choice].elem) + 
                " element level\n";
            if (chairs[_players[i].choice].elem == Element.HEAL)
            {
                ret += "Player <color=#80ff80>healed</color>";
                _players[i].Heal();
            }
            else if(_players[i].GetElemValue(chairs[_players[i].choice].elem) == highValueList[_players[i].choice] && !sameHighValue[_players[i].choice])
            {
                ret += "Player <color=#008000>claimed</color> the seat";
                _players[i].Win(chairs[_players[i].choice].elem);
            }
            else
            {
                ret += "Player <color=#800000>could not claim</color> the seat";
                _players[i].Lose(chairs[_players[i].choice].elem);
            }
        } 
        return ret;
    }
}
