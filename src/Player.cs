/*
 * Stores one player's number, name, colour, score, chosen chair and one Type per ordinary element.
 * These levels start full at 10. The Type entries follow Element.list order, so the arrays
 * returned by the GetElem methods line up with that list. Win, Lose and Heal are how a round's
 * result changes the levels and points.
 */
using UnityEngine;

public class Player
{
    int _playerNumber;
    string _name;
    int _points;
    public Color32 playerColor;
    public int choice;
    Type[] types;
    const int useCost = -2;
    const int healAmount = 3;
    const int maxHealth = 10;

    public int playerNumber { get { return _playerNumber; } }
    /// <summary>
    /// An empty name is replaced with "Player N", where N is playerNumber + 1. Because of this, a
    /// player with the default number -1 becomes "Player 0".
    /// </summary>
    public string name { 
        get { return _name;  }
        set {
            if(value.Length > 0)
            {
                _name = value;
            }
            else
            {
                _name = "Player " + (_playerNumber + 1) ;
            }
        }
        }

    public int points
    {
        get
        {
            return _points;
        }
    }

    public Player(string alias = "",int num = -1, int initPoints = 0)
    {
        _playerNumber = num;
        name = alias;
        _points = initPoints;
        playerColor = Color.black;
        // There is no entry for HEAL, so GetElemValue(HEAL) returns -1.
        types = new Type[Element.numberElements];

        for (int i = 0; i < Element.numberElements; i++)
        {
            types[i] = new Type(Element.GetIndex(i), maxHealth);
        }
    }

    public Player(Player p)
    {
        _playerNumber = p._playerNumber;
        name = p.name;
        _points = p._points;
        playerColor = p.playerColor;
        // The array reference is copied, so the copy and p share the same Type objects, and a
        // level change on one shows on the other.
        types = p.types;
    }

    public int GetElemValue(Element elem)
    {
        for(int i = 0; i < types.Length; i++)
        {
            if(types[i].elem == elem)
            {
                return types[i].value;
            }
        }
        return -1;
    }

    public int[] GetElemValues()
    {
        int[] values = new int[Element.numberElements];
        for (int i = 0; i < Element.numberElements; i++)
        {
            values[i] = types[i].value;
        }
        return values;
    }

    public int[] GetElemMaxs()
    {
        int[] values = new int[Element.numberElements];
        for (int i = 0; i < Element.numberElements; i++)
        {
            values[i] = types[i].maxValue;
        }
        return values;
    }

    public Color32[] GetElemColors()
    {
        Color32[] values = new Color32[Element.numberElements];
        for (int i = 0; i < Element.numberElements; i++)
        {
            values[i] = types[i].elem.color;
        }
        return values;
    }

    /// <summary>
    /// The current level is added to the points before the usage cost is paid. For example, at
    /// level 7 the player gains 7 points and drops to level 5. It returns false if the player has
    /// no Type for the element.
    /// </summary>
    public bool Win(Element elem)
    {
        for (int i = 0; i < types.Length; i++)
        {
            if (types[i].elem == elem)
            {
                _points += types[i].value;
                types[i].ChangeValueBy(useCost);
                return true;
            }
        }
        return false;
    }

    public bool Lose(Element elem)
    {
        for (int i = 0; i < types.Length; i++)
        {
            if (types[i].elem == elem)
            {
                types[i].ChangeValueBy(useCost);
                return true;
            }
        }
        return false;
    }

    public void Heal()
    {
        for (int i = 0; i < types.Length; i++)
        {
            // Each level goes up by 3, and Type.ChangeValueBy caps it at 10.
            types[i].ChangeValueBy(healAmount);
        }
    }

}
