/*
 * Publishes seven named expressions to NamedExpressionManager under the fixed provider name held
 * in _name. Register creates one instance, keeps it in a static field and adds it; UnRegister
 * removes it again by that name, so it must follow Register. GetAvailableExpressionList reports
 * the names, and GetExpressionByName turns each of them into a NamedExpression whose text calls
 * the same-named topoGRAPH function.
 */
using System;
using System.Collections.Specialized;
using Bentley.Internal.MicroStation;

namespace Bentley.topoGRAPH.Core
    {
    class TGExpressionProvider : INamedExpressionProvider
        {
        private string _name;
        /// <summary>
        /// Holds the one registered instance between Register and UnRegister; it is null before the
        /// first Register and after UnRegister.
        /// </summary>
        private static TGExpressionProvider _expressionProvider;

        public TGExpressionProvider()
            {
            _name = "topoGRAPH.NamedExpressionProvider";
            }

        /// <summary>
        /// UnRegister passes this name to the manager, so it is the key that removes the provider.
        /// </summary>
        public virtual string Name
            {
            get
                {
                return _name;
                }
            }

        /// <summary>
        /// Returns a NamedExpression for the expression of the given name
        /// </summary>
        /// <param name="expressionName"></param>
        /// <returns></returns>
        public virtual NamedExpression GetExpressionByName(string expressionName)
            {
            // Every expression returned gets this same one-entry collection holding "topoGRAPH".
            StringCollection winTabKeyins = new StringCollection();
            winTabKeyins.Add("topoGRAPH");

            // Names match case-insensitively under the current culture, so "isdesignmodel" yields
            // the IsDesignModel expression with its canonical spelling. A null name throws here
            // because Equals is called on it.
            if (expressionName.Equals("HasValidTwoLineSelection", StringComparison.CurrentCultureIgnoreCase))
                return new NamedExpression("HasValidTwoLineSelection", "Is valid topoGRAPH selection", "topoGRAPH.HasValidTwoLineSelection()", winTabKeyins);
            else if (expressionName.Equals("ToggleFreeElement", StringComparison.CurrentCultureIgnoreCase))
                return new NamedExpression("ToggleFreeElement", "Toggle free element", "topoGRAPH.ToggleFreeElement()", winTabKeyins);
            else if (expressionName.Equals("HasProjectLicense", StringComparison.CurrentCultureIgnoreCase))
                return new NamedExpression("HasProjectLicense", "Has project license", "topoGRAPH.HasProjectLicense()", winTabKeyins);
            else if (expressionName.Equals("ToggleJoinPoints", StringComparison.CurrentCultureIgnoreCase))
                return new NamedExpression("ToggleJoinPoints", "Toggle join points", "topoGRAPH.ToggleJoinPoints()", winTabKeyins);
            else if (expressionName.Equals("LiteralFalse", StringComparison.CurrentCultureIgnoreCase))
                return new NamedExpression("LiteralFalse", "Evaluates to false", "topoGRAPH.LiteralFalse()", winTabKeyins);
            else if (expressionName.Equals("IsTgLicenseOK", StringComparison.CurrentCultureIgnoreCase))
                return new NamedExpression("IsTgLicenseOK", "Trial period has expired", "topoGRAPH.IsTgLicenseOK()", winTabKeyins);
            else if (expressionName.Equals("IsDesignModel", StringComparison.CurrentCultureIgnoreCase))
                return new NamedExpression("IsDesignModel", "Is design model", "topoGRAPH.IsDesignModel()", winTabKeyins);

            // Any name outside the seven handled above gets null.
            return null;
            }

        /// <summary>
        /// Returns a list of all named expressions supplied by this object
        /// </summary>
        /// <param name="provider"></param>
        /// <returns></returns>
        public virtual StringCollection GetAvailableExpressionList(string provider)
            {
            // The provider argument is not read. The list holds the same seven names
            // GetExpressionByName handles, so a name added to one must be added to the other.
            StringCollection exprList = new StringCollection();
            exprList.Add("HasValidTwoLineSelection");
            exprList.Add("ToggleFreeElement");
            exprList.Add("HasProjectLicense");
            exprList.Add("ToggleJoinPoints");
            exprList.Add("LiteralFalse");
            exprList.Add("IsTgLicenseOK");
            exprList.Add("IsDesignModel");
            return exprList;
            }

        public static void Register()
            {
            _expressionProvider = new TGExpressionProvider();
            NamedExpressionManager.AddExpressionProvider(_expressionProvider);
            }

        public static void UnRegister()
            {
            // Calling this without an earlier Register throws, because _expressionProvider is
            // still null.
            NamedExpressionManager.RemoveExpressionProvider(_expressionProvider.Name);
            _expressionProvider = null;
            }
        }
    }
