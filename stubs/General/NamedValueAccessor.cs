// Stand-in for the framework's general library: a typed key for one named value in extended data; the subclass
// (TAccessor) names the entry, TValue is what it holds.
namespace Bentley.Collections
{
    public class NamedValueAccessor<TAccessor, TValue> where TAccessor : NamedValueAccessor<TAccessor, TValue>
    {
        public static string Name
        {
            get { return typeof (TAccessor).FullName; }
        }

        public static void SetIn (IAddAndSetNamedValues<object> values, TValue value)
        {
            values[Name] = value;
        }

        public static void SetIn (IExtendable extendable, TValue value)
        {
            SetIn (extendable.ExtendedDataValueSetter, value);
        }

        /// <summary>False (and the default value) when the entry is missing or holds another type.</summary>
        /// <summary>New extended parameters holding only this entry.</summary>
        public static Bentley.EC.Persistence.IExtendedParameters CreateExtendedParametersContaining (TValue value)
        {
            Bentley.EC.Persistence.IExtendedParameters parameters = Bentley.EC.Persistence.ExtendedParameters.Create ();
            SetIn (parameters, value);
            return parameters;
        }

        public static bool TryGetFrom (IReadAndRemoveNamedValues<object> values, out TValue value)
        {
            value = default (TValue);
            return null != values && values.TryGetValueAs<TValue> (Name, out value);
        }

        public static bool TryGetFrom (IExtendable extendable, out TValue value)
        {
            return TryGetFrom (extendable.ExtendedData, out value);
        }

        public static bool IsContainedIn (IReadAndRemoveNamedValues<object> values)
        {
            TValue value;
            return TryGetFrom (values, out value);
        }

        /// <summary>The entry's value; KeyNotFoundException when it is missing.</summary>
        public static TValue GetFrom (IReadAndRemoveNamedValues<object> values)
        {
            TValue value;
            if (!TryGetFrom (values, out value))
                throw new System.Collections.Generic.KeyNotFoundException (Name);
            return value;
        }

        public static bool RemoveFrom (IReadAndRemoveNamedValues<object> values)
        {
            return values.Remove (Name);
        }

        public static bool RemoveFrom (IExtendable extendable)
        {
            return RemoveFrom (extendable.ExtendedData);
        }
    }
}
