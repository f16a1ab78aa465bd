/*
 * Defines the fixed set of seat elements as shared static instances, each with a display name, a
 * colour and a rank. Code elsewhere compares elements with ==, which compares references because
 * no equality is overridden, so only these static objects match each other. list holds the six
 * ordinary elements in rank order and leaves out HEAL. GetIndex and GetRandom map numbers onto
 * that list.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class Element
{
    public static Element HEAL = new Element("Health", new Color32(64, 255, 64, 255),-1); //Ability to increase the level of all elements by a flat number
    public static Element LIGHT = new Element("Light", new Color32(255, 255, 255, 255),0);
    public static Element AIR = new Element("Air", new Color32(255, 255, 128, 255),1);
    public static Element FIRE = new Element("Fire", new Color32(255, 26, 0, 255),2);
    public static Element WATER = new Element("Water", new Color32(0, 64, 255, 255),3);
    public static Element EARTH = new Element("Earth", new Color32(102, 38, 0, 255),4);
    public static Element DARK = new Element("Dark", new Color32(0, 0, 0, 255),5);

    string _type;
    Color32 _color;
    int _order;

    public string type { get { return _type; } }
    public Color32 color { get { return _color; } }

    private Element(string type, Color32 color, int order)
    {
        _type = type;
        _color = color;
        _order = order;
    }

    private Element()
    {

    }

    /// <summary>
    /// A copy is a separate object, so an == test against the static instances does not match it.
    /// </summary>
    public Element(Element e)
    {
        _type = e.type;
        _color = e.color;
        _order = e._order;
    }

    public static int numberElements {get { return 6; } }

    /// <summary>
    /// Builds a new read-only list on each call. The order is LIGHT to DARK, so an element's index
    /// equals its _order value, from 0 to 5.
    /// </summary>
    public static System.Collections.ObjectModel.ReadOnlyCollection<Element> list
    {
        get
        {
            var list = new List<Element>();
            list.Add(LIGHT);
            list.Add(AIR);
            list.Add(FIRE);
            list.Add(WATER);
            list.Add(EARTH);
            list.Add(DARK);
            return list.AsReadOnly();
        }
    }

    public bool Order(Element first, Element second) { return first._order < second._order; }

    /// <summary>
    /// Walks the list to the requested position. -1 gives HEAL, and any other value out of range
    /// gives null.
    /// </summary>
    public static Element GetIndex(int index)
    {
        if (index >= 0 && index < list.Count)
        {
            int i = 0;
            foreach (Element e in list)
            {
                if(i++ == index)
                {
                    return e;
                }
            }
        }
        else if(index == -1)
        {
            return HEAL;
        }
        return null;
    }

    public static Element GetRandom()
    {
        // The int overload of Random.Range excludes the maximum, so the result is an index from 0
        // to 5, never HEAL.
        return GetIndex(UnityEngine.Random.Range(0, numberElements));
    }
}
