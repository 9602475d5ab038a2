/*
 * Pairs a property name with its order so that ArrayList.Sort can rank properties for
 * PropertySorter.
 */
using System;

namespace SysaNix
{
public class PropertyOrderPair : IComparable
{
    private int _order;
    private string _name;

    public string Name
    {
        get { return _name; }
    }

    public PropertyOrderPair(string name, int order)
    {
        _order = order;
        _name = name;
    }

    /// <summary>
    /// A lower order sorts first, and equal orders fall back to a culture-sensitive name
    /// comparison. For example, ("b", 1) comes before ("a", 2). Passing any other type throws on
    /// the cast.
    /// </summary>
    public int CompareTo(object obj)
    {
        int iOrderTemp = ((PropertyOrderPair)obj)._order;

        if (iOrderTemp == _order)
        {
            string sNameTemp = ((PropertyOrderPair)obj)._name;
            return String.Compare(this._name, sNameTemp);
        }
        else if (iOrderTemp > _order)
        {
            return -1;
        }
        else
        {
            return 1;
        }
    }
}
}
