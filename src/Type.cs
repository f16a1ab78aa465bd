/*
 * Holds one element level for a player, kept between 0 and a maximum. Player uses it for its
 * per-element levels. ChangeValueBy applies every change and limits the result to that range.
 */
using UnityEngine;

public class Type
{
    Element _elem;
    int _value;
    int _maxValue = 100;

    private Type()
    {

    }

    public Type(Element elem)
    {
        _elem = elem;
        // This constructor starts the level full at the default maximum of 100.
        _value = _maxValue;
    }

    public Type(Element elem, int max)
    {
        _elem = elem;
        _value = max;
        _maxValue = max;
    }

    public Type(Type t)
    {
        _elem = t._elem;
        _value = t._value;
        _maxValue = t._maxValue;
    }

    public int value {
        get { return _value; }
    }


    public int maxValue
    {
        get { return _maxValue; }
    }

    public Element elem
    {
        get { return _elem; }
    }

    /// <summary>
    /// The result is clamped to between 0 and the maximum. It returns true only when it hits the
    /// lower bound: for example, value 1 and amt -2 give 0 and true. Hitting the upper bound
    /// returns false.
    /// </summary>
    public bool ChangeValueBy(int amt)
    {
        if(_value + amt < 0)
        {
            _value = 0;
            return true;
        }

        if(_value + amt > _maxValue)
        {
            _value = _maxValue;
        }
        else
        {
            _value += amt;
        }
        return false;
    }

}
