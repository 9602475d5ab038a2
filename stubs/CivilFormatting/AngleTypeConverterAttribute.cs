// Stand-in for the civil formatting library: marks a converter whose values are angles.
using System;

namespace Bentley.Civil.Formatting
{
    [AttributeUsage (AttributeTargets.Class, Inherited = true)]
    public class AngleTypeConverterAttribute : Attribute
    {
    }
}
