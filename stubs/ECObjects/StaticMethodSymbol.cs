// Stand-in for the EC object framework's expressions: a symbol that calls a public static method (found by name and
// argument count) of a type; the arguments are converted to the method's parameter types.
using System;
using System.Linq;
using System.Reflection;

namespace Bentley.ECObjects.Expressions
{
    public class StaticMethodSymbol : Symbol
    {
        private readonly TypeIdentifier m_type;
        private readonly string m_methodName;

        public StaticMethodSymbol (string name, TypeIdentifier type, string methodName)
            : base (name)
        {
            m_type = type;
            m_methodName = methodName;
        }

        public object Invoke (object[] arguments)
        {
            MethodInfo method = m_type.Type.GetMethods (BindingFlags.Public | BindingFlags.Static)
                .FirstOrDefault (m => m.Name == m_methodName && m.GetParameters ().Length == arguments.Length);
            if (null == method)
                throw new InvalidOperationException (string.Format ("{0} has no static method {1} taking {2} arguments", m_type.Type.Name, m_methodName, arguments.Length));
            ParameterInfo[] parameters = method.GetParameters ();
            object[] converted = new object[arguments.Length];
            for (int i = 0; i < arguments.Length; i++)
                converted[i] = null == arguments[i] ? null : Convert.ChangeType (arguments[i], parameters[i].ParameterType);
            try
            {
                return method.Invoke (null, converted);
            }
            catch (TargetInvocationException ex)
            {
                throw ex.InnerException ?? ex;
            }
        }
    }
}
