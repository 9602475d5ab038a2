/*
 * Supplies per-element conversions between internal units and metres for lengths, areas and
 * volumes. Each one gets the model reference from the element handle through GetElementModelRef
 * and passes the value to PropertyManager. Pass-through versions keep the same signatures but
 * leave values unchanged. CreateLightweightType picks an ECObjects lightweight type wrapper for a
 * native property descriptor by reading two integers from the descriptor's memory.
 */
using Bentley.ECObjects.Lightweight;

internal partial class Module1
{
    /// <summary>
    /// Converts a length from the element's internal units (UORs) to metres; the element handle
    /// supplies the unit context through GetElementModelRef.
    /// </summary>
    internal static unsafe double UorsToMeters(double uors, Bentley.Ustn.Element.ElemHandle* eh)
    {
        return Bentley.Properties.PropertyManager.UORsToMeters(uors, GetElementModelRef(eh));
    }

    /// <summary>
    /// The reverse of UorsToMeters, using the same model reference from the element handle.
    /// </summary>
    internal static unsafe double MetersToUors(double mtrs, Bentley.Ustn.Element.ElemHandle* eh)
    {
        return Bentley.Properties.PropertyManager.MetersToUORs(mtrs, GetElementModelRef(eh));
    }

    /// <summary>
    /// The area and volume versions follow the same pattern, passing the value and model reference
    /// straight to PropertyManager.
    /// </summary>
    internal static unsafe double UorsSquaredToMetersSquared(double uors, Bentley.Ustn.Element.ElemHandle* eh)
    {
        return Bentley.Properties.PropertyManager.UORsSquaredToMetersSquared(uors, GetElementModelRef(eh));
    }

    internal static unsafe double MetersSquaredToUorsSquared(double mtrs, Bentley.Ustn.Element.ElemHandle* eh)
    {
        return Bentley.Properties.PropertyManager.MetersSquaredToUORsSquared(mtrs, GetElementModelRef(eh));
    }

    internal static unsafe double UorsCubedToMetersCubed(double uors, Bentley.Ustn.Element.ElemHandle* eh)
    {
        return Bentley.Properties.PropertyManager.UORsCubedToMetersCubed(uors, GetElementModelRef(eh));
    }

    internal static unsafe double MetersCubedToUorsCubed(double mtrs, Bentley.Ustn.Element.ElemHandle* eh)
    {
        return Bentley.Properties.PropertyManager.MetersCubedToUORsCubed(mtrs, GetElementModelRef(eh));
    }

    /// <summary>
    /// Has the same signature as the converters but returns the value as given and ignores the
    /// element handle.
    /// </summary>
    internal static unsafe double NoConversion(double uors, Bentley.Ustn.Element.ElemHandle* eh)
    {
        return uors;
    }

    /// <summary>
    /// The point version leaves the point unchanged.
    /// </summary>
    internal static unsafe void NoPointConversion(_dPoint3d* uors, Bentley.Ustn.Element.ElemHandle* eh)
    {
    }

    internal static unsafe IECLightweightType CreateLightweightType(Bentley.Ustn.Element.IEcPropertyHandler.EcPropertyDescriptor* pd)
    {
        // Reads the int at byte offset 0x40 of the descriptor and subtracts one, so a stored 1
        // maps to case 0.
        switch ((*((int*) ((byte*) pd + 0x40)) - 1))
        {
            case 0:
                return new NativeEcPropertyStringType(pd);

            case 2:
                // For case 2, the int at offset 0x44 selects the colour type only when it equals
                // 1; any other value gives the int type.
                if (*((int*) ((byte*) pd + 0x44)) != 1)
                {
                    return new NativeEcPropertyIntType(pd);
                }
                return new NativeEcPropertyElementColorType(pd);

            case 3:
                return new NativeEcPropertyStringListType(pd);

            case 4:
                // Example: a stored 5 at offset 0x40 arrives here, and 11 at offset 0x44 yields
                // the time type, while anything else yields the double type.
                if (*((int*) ((byte*) pd + 0x44)) != 11)
                {
                    return new NativeEcPropertyDoubleType(pd);
                }
                return new NativeEcPropertyTimeMillisType(pd);

            case 5:
                return new NativeEcPropertyBooleanType(pd);

            case 6:
                return new NativeEcPropertyDPoint3dType(pd);

            case 7:
                return new NativeEcArrayAdapter(pd);

            case 8:
                return new NativeEcPropertyNamedScaleType(pd);
        }
        // Values with no case, such as a stored 0, 2 or 10, return null.
        return null;
    }
}
