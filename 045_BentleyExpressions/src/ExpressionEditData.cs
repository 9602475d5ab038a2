using System;
using Bentley.Internal.MicroStation;

namespace Bentley.Expressions
    {
    /// <summary>
    /// Editing copy of one named expression, tracked by name and optional source file, with the
    /// backing NamedExpression fetched lazily on first use.
    /// </summary>
    class ExpressionEditData
        {
        internal bool IsDirty;          // Mismatch between this in-memory object and the persistent named expression
        internal bool IsNew;            // Create a new named expression and add it to the session
        internal bool IsReadonly;       // In the selected set of expression names, this one is from ref attachment
        internal string Name;           // A copy of the name of the expression whether or not it's stored in a Bentley.Internal.MicroStation.NamedExpression
        internal string Filename;       // If this was fetched from a ref, this is the filespec of the dgn

        // Do not evaluate an expression from a dgn != the active file , but the user may double-click on a name from
        // a REF file if "Inherit" is checked.
        NamedExpression m_Expression;
        internal NamedExpression Expression
            {
            get
                {
                // The fetched expression is cached; changing Name or Filename afterwards does not
                // refetch unless Expression is set to null first.
                if (null == m_Expression)
                    {
                    // With no name there is nothing to look up, so null is returned and nothing is
                    // cached, letting a later Name assignment still load.
                    if (string.IsNullOrEmpty(Name))
                        return null;

                    // A null or empty Filename, or one equal to the active file name ignoring
                    // case, means the active file; any other file is read as a library.
                    if (string.IsNullOrEmpty (Filename) || 0 == String.Compare(Session.Instance.GetActiveFileName (), Filename, StringComparison.CurrentCultureIgnoreCase))
                        m_Expression = NamedExpressionManager.GetExpressionByName(Name);
                    else
                        m_Expression = NamedExpressionManager.GetExpressionFromDgnlibFile(Name, Filename, true);
                    }
                return m_Expression;
            }
            set
                {
                m_Expression = value;
                }
            }
            
        #region Constructors
        internal ExpressionEditData(string name)
            {
            IsDirty    = false;
            IsNew      = false;
            IsReadonly = false;
            
            Name = name;
            }
            
        internal ExpressionEditData(string name, string filename)
            {
            IsDirty    = false;
            IsNew      = false;
            IsReadonly = false;
            
            Name     = name;
            Filename = filename;
            }
            
        /// <summary>
        /// Starts dirty and new so the expression is created and saved later; the NamedExpression
        /// is built here rather than looked up, since none exists yet.
        /// </summary>
        internal static ExpressionEditData CreateNew(string name)
            {
            // Build a local copy of the current expression, stick it in the list, and select it
            ExpressionEditData eed = new ExpressionEditData(name);
            eed.IsNew      = true;
            eed.IsDirty    = true;
            
            NamedExpression manExpr = new NamedExpression();
            
            manExpr.Name = name;
            manExpr.Label = name;
            
            eed.Expression = manExpr;

            return eed;
            }
        #endregion Constructors

        public override string ToString()
            {
            // Throws when Expression resolves to null, such as an empty Name or a name not found.
            return this.Expression.Name;
            }
        }
    }
