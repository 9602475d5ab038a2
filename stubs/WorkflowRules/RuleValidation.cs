// Stand-in for the workflow rules library (System.Workflow): Mono ships only empty placeholder assemblies.
using System.CodeDom;
using System.Linq;
using System.Reflection;
using System.Workflow.ComponentModel.Compiler;

namespace System.Workflow.Activities.Rules
{
    /// <summary>Type-checks rule CodeDom against the target type by reflection; problems go to Errors.</summary>
    public class RuleValidation
    {
        const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy;
        readonly ValidationErrorCollection m_errors = new ValidationErrorCollection();
        readonly ITypeProvider m_typeProvider;

        public RuleValidation(Type thisType, ITypeProvider typeProvider)
        {
            if (thisType == null) throw new ArgumentNullException("thisType");
            ThisType = thisType;
            m_typeProvider = typeProvider;
        }

        public Type ThisType { get; private set; }
        public ValidationErrorCollection Errors { get { return m_errors; } }

        void Error(string text) { m_errors.Add(new ValidationError(text, 0x548)); }

        internal void CheckStatement(CodeStatement statement)
        {
            CodeAssignStatement assign = statement as CodeAssignStatement;
            if (assign != null)
            {
                Type left = TypeOf(assign.Left);
                Type right = TypeOf(assign.Right);
                if (left != null && right != null && !Assignable(left, right))
                    Error(string.Format("Cannot assign a value of type \"{0}\" to \"{1}\".", right.Name, left.Name));
                return;
            }
            CodeExpressionStatement exp = statement as CodeExpressionStatement;
            if (exp != null) { TypeOf(exp.Expression); return; }
            if (statement == null) Error("The action statement is empty.");
            else Error("Statement type \"" + statement.GetType().Name + "\" is not supported in rules.");
        }

        /// <summary>The type of the expression, or null after recording an error.</summary>
        internal Type TypeOf(CodeExpression e)
        {
            if (e == null) { Error("The expression is empty."); return null; }
            if (e is CodeThisReferenceExpression) return ThisType;
            CodePrimitiveExpression prim = e as CodePrimitiveExpression;
            if (prim != null) return prim.Value == null ? typeof(object) : prim.Value.GetType();
            CodeTypeReferenceExpression typeRef = e as CodeTypeReferenceExpression;
            if (typeRef != null) return ResolveType(typeRef.Type);
            CodeCastExpression cast = e as CodeCastExpression;
            if (cast != null) { TypeOf(cast.Expression); return ResolveType(cast.TargetType); }
            CodeObjectCreateExpression create = e as CodeObjectCreateExpression;
            if (create != null) { foreach (CodeExpression p in create.Parameters) TypeOf(p); return ResolveType(create.CreateType); }
            CodeDirectionExpression dir = e as CodeDirectionExpression;
            if (dir != null) return TypeOf(dir.Expression);
            CodePropertyReferenceExpression prop = e as CodePropertyReferenceExpression;
            if (prop != null) return MemberType(prop.TargetObject, prop.PropertyName);
            CodeFieldReferenceExpression field = e as CodeFieldReferenceExpression;
            if (field != null) return MemberType(field.TargetObject, field.FieldName);
            CodeMethodInvokeExpression invoke = e as CodeMethodInvokeExpression;
            if (invoke != null) return MethodType(invoke);
            CodeIndexerExpression indexer = e as CodeIndexerExpression;
            if (indexer != null) return IndexerType(TypeOf(indexer.TargetObject), indexer.Indices);
            CodeArrayIndexerExpression arrayIndexer = e as CodeArrayIndexerExpression;
            if (arrayIndexer != null) return IndexerType(TypeOf(arrayIndexer.TargetObject), arrayIndexer.Indices);
            CodeBinaryOperatorExpression bin = e as CodeBinaryOperatorExpression;
            if (bin != null) return BinaryType(bin);
            Error("Expression type \"" + e.GetType().Name + "\" is not supported in rules.");
            return null;
        }

        Type ResolveType(CodeTypeReference reference)
        {
            string name = reference.BaseType;
            Type type = m_typeProvider != null ? m_typeProvider.GetType(name) : null;
            if (type == null) type = Type.GetType(name, false);
            if (type == null)
                foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    type = assembly.GetType(name, false);
                    if (type == null)
                        try { type = assembly.GetTypes().FirstOrDefault(t => t.Name == name || t.FullName == name); }
                        catch (ReflectionTypeLoadException) { }
                    if (type != null) break;
                }
            if (type == null) { Error("Type \"" + name + "\" could not be resolved."); return null; }
            if (reference.ArrayRank > 0) type = type.MakeArrayType(reference.ArrayRank);
            return type;
        }

        Type MemberType(CodeExpression target, string name)
        {
            Type owner = TypeOf(target);
            if (owner == null) return null;
            PropertyInfo property = owner.GetProperties(Members).FirstOrDefault(p => p.Name == name && p.GetIndexParameters().Length == 0);
            if (property != null) return property.PropertyType;
            FieldInfo field = owner.GetField(name, Members);
            if (field != null) return field.FieldType;
            Error(string.Format("\"{0}\" is not a member of \"{1}\".", name, owner.FullName));
            return null;
        }

        Type MethodType(CodeMethodInvokeExpression invoke)
        {
            Type owner = TypeOf(invoke.Method.TargetObject);
            Type[] args = invoke.Parameters.Cast<CodeExpression>().Select(TypeOf).ToArray();
            if (owner == null || args.Any(a => a == null)) return null;
            string name = invoke.Method.MethodName;
            MethodInfo method = owner.GetMethods(Members).Where(m => m.Name == name).FirstOrDefault(m => Matches(m.GetParameters(), args));
            if (method == null && owner.IsInterface)
                method = typeof(object).GetMethods().FirstOrDefault(m => m.Name == name && Matches(m.GetParameters(), args));
            if (method != null) return method.ReturnType;
            if (owner.GetMethods(Members).Any(m => m.Name == name))
                Error(string.Format("No overload of method \"{0}\" on \"{1}\" takes arguments ({2}).", name, owner.FullName, string.Join(", ", args.Select(a => a.Name))));
            else
                Error(string.Format("\"{0}\" is not a method of \"{1}\".", name, owner.FullName));
            return null;
        }

        static bool Matches(ParameterInfo[] parameters, Type[] args)
        {
            bool isParams = parameters.Length > 0 && parameters[parameters.Length - 1].IsDefined(typeof(ParamArrayAttribute), false);
            if (parameters.Length != args.Length && !(isParams && args.Length >= parameters.Length - 1)) return false;
            for (int i = 0; i < args.Length; i++)
            {
                Type p = i < parameters.Length ? parameters[i].ParameterType : null;
                if (p != null && p.IsByRef) p = p.GetElementType();
                if (p != null && Assignable(p, args[i])) continue;
                if (isParams && i >= parameters.Length - 1 && Assignable(parameters[parameters.Length - 1].ParameterType.GetElementType(), args[i])) continue;
                return false;
            }
            return true;
        }

        Type IndexerType(Type owner, CodeExpressionCollection indices)
        {
            Type[] args = indices.Cast<CodeExpression>().Select(TypeOf).ToArray();
            if (owner == null || args.Any(a => a == null)) return null;
            if (owner.IsArray) return owner.GetElementType();
            PropertyInfo indexer = owner.GetProperties(Members).FirstOrDefault(p => Matches(p.GetIndexParameters(), args) && p.GetIndexParameters().Length > 0);
            if (indexer != null) return indexer.PropertyType;
            Error("\"" + owner.FullName + "\" has no indexer taking these arguments.");
            return null;
        }

        Type BinaryType(CodeBinaryOperatorExpression bin)
        {
            Type left = TypeOf(bin.Left);
            Type right = TypeOf(bin.Right);
            if (left == null || right == null) return null;
            switch (bin.Operator)
            {
                case CodeBinaryOperatorType.BooleanAnd:
                case CodeBinaryOperatorType.BooleanOr:
                    if (left != typeof(bool) || right != typeof(bool)) break;
                    return typeof(bool);
                case CodeBinaryOperatorType.IdentityEquality:
                case CodeBinaryOperatorType.IdentityInequality:
                case CodeBinaryOperatorType.ValueEquality:
                    if (Assignable(left, right) || Assignable(right, left) || (Numeric(left) && Numeric(right)) || UserOperator(left, right)) return typeof(bool);
                    break;
                case CodeBinaryOperatorType.LessThan:
                case CodeBinaryOperatorType.LessThanOrEqual:
                case CodeBinaryOperatorType.GreaterThan:
                case CodeBinaryOperatorType.GreaterThanOrEqual:
                    if ((Numeric(left) && Numeric(right)) || (left == right && typeof(IComparable).IsAssignableFrom(left)) || UserOperator(left, right)) return typeof(bool);
                    break;
                case CodeBinaryOperatorType.Add:
                    if (left == typeof(string) || right == typeof(string)) return typeof(string);
                    goto case CodeBinaryOperatorType.Multiply;
                case CodeBinaryOperatorType.Subtract:
                case CodeBinaryOperatorType.Multiply:
                case CodeBinaryOperatorType.Divide:
                case CodeBinaryOperatorType.Modulus:
                    if (Numeric(left) && Numeric(right)) return Wider(left, right);
                    break;
                case CodeBinaryOperatorType.BitwiseAnd:
                case CodeBinaryOperatorType.BitwiseOr:
                    if (left == right) return left;
                    break;
            }
            Error(string.Format("Operator \"{0}\" cannot be applied to \"{1}\" and \"{2}\".", bin.Operator, left.Name, right.Name));
            return null;
        }

        static readonly Type[] s_numeric = { typeof(sbyte), typeof(byte), typeof(short), typeof(ushort), typeof(int), typeof(uint), typeof(long), typeof(ulong), typeof(float), typeof(double), typeof(decimal) };

        static Type Strip(Type t) { return Nullable.GetUnderlyingType(t) ?? t; }
        static bool Numeric(Type t) { t = Strip(t); return Array.IndexOf(s_numeric, t) >= 0 || t == typeof(char); }
        static Type Wider(Type a, Type b) { return Array.IndexOf(s_numeric, Strip(a)) >= Array.IndexOf(s_numeric, Strip(b)) ? Strip(a) : Strip(b); }
        static bool UserOperator(Type a, Type b) { return a.GetMethods().Concat(b.GetMethods()).Any(m => m.IsSpecialName && m.Name.StartsWith("op_", StringComparison.Ordinal)); }

        static bool Assignable(Type target, Type value)
        {
            if (target.IsAssignableFrom(value)) return true;
            if (value == typeof(object) && !target.IsValueType) return true;
            if (Numeric(target) && Numeric(value)) return Array.IndexOf(s_numeric, Strip(target)) >= Array.IndexOf(s_numeric, Strip(value));
            return Strip(target) == Strip(value);
        }
    }
}
