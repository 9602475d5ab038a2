/*
 * Property attribute carrying an integer order, which PropertySorter reads when it sorts
 * properties. Properties without it count as 0.
 */
using System;

namespace SysaNix
{

[AttributeUsage(AttributeTargets.Property)]
public class PropertyOrderAttribute : Attribute
{
     private int order;

     public int Order
     {
        get { return order; }
     }

     public PropertyOrderAttribute(int order)
     {
        this.order = order;
     }
}
}
