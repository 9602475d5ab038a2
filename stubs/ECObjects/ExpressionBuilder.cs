// Stand-in for the EC object framework's UI: the expression editor control. A text box holds the expression, a list
// shows the symbols its symbol manager documents (double-click inserts one), a button evaluates the expression on the
// context object with the symbol sets it uses and shows the result (or EvaluationFailedString).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using Bentley.ECObjects.Expressions;

namespace Bentley.ECObjects.UI
{
    public class ExpressionBuilder : UserControl
    {
        private readonly TextBox m_expressionTextBox = new TextBox ();
        private readonly ListBox m_symbolListBox = new ListBox ();
        private readonly Button m_evaluateButton = new Button ();
        private readonly Label m_resultLabel = new Label ();
        private readonly StringCollection m_requiredSymbolSets = new StringCollection ();
        private readonly List<string> m_documentedSymbolSets = new List<string> ();
        private ECSymbolProviderManager m_symbolManager;
        private bool m_dataIsReadOnly;

        public event EventHandler<EventArgs> ExpressionDataChanged;

        public ExpressionBuilder ()
        {
            m_expressionTextBox.Multiline = true;
            m_expressionTextBox.Dock = DockStyle.Top;
            m_expressionTextBox.Height = 60;
            m_expressionTextBox.TextChanged += delegate
            {
                RecordUsedSymbolSets ();
                OnExpressionDataChanged ();
            };
            m_evaluateButton.Text = "Evaluate";
            m_evaluateButton.Dock = DockStyle.Bottom;
            m_evaluateButton.Click += delegate { m_resultLabel.Text = EvaluateForDisplay (); };
            m_resultLabel.Dock = DockStyle.Bottom;
            m_symbolListBox.Dock = DockStyle.Fill;
            m_symbolListBox.DoubleClick += delegate
            {
                if (!m_dataIsReadOnly && null != m_symbolListBox.SelectedItem)
                    m_expressionTextBox.SelectedText = m_symbolListBox.SelectedItem.ToString ();
            };
            Controls.Add (m_symbolListBox);
            Controls.Add (m_expressionTextBox);
            Controls.Add (m_resultLabel);
            Controls.Add (m_evaluateButton);
        }

        /// <summary>The manager whose symbols the list shows (filled when it is set) and the expression is evaluated with.</summary>
        public ECSymbolProviderManager SymbolManager
        {
            get { return m_symbolManager; }
            set
            {
                m_symbolManager = value;
                RefreshAvailableSymbols ();
            }
        }

        public object ContextObject { get; set; }

        public string EvaluationFailedString { get; set; }

        public string Expression
        {
            get { return m_expressionTextBox.Text; }
            set { m_expressionTextBox.Text = value ?? ""; }
        }

        public StringCollection RequiredSymbolSets
        {
            get { return m_requiredSymbolSets; }
        }

        public bool DataIsReadOnly
        {
            get { return m_dataIsReadOnly; }
            set { m_dataIsReadOnly = value; SynchButtons (); }
        }

        public void SetRequiredSymbolSets (string[] symbolSets)
        {
            m_requiredSymbolSets.Clear ();
            if (null != symbolSets)
                m_requiredSymbolSets.AddRange (symbolSets);
        }

        public void SynchButtons ()
        {
            m_expressionTextBox.ReadOnly = m_dataIsReadOnly;
            m_evaluateButton.Enabled = null != SymbolManager && m_expressionTextBox.Text.Length > 0;
        }

        /// <summary>Refills the symbol list from the manager's documented symbols (Set.Name).</summary>
        public void RefreshAvailableSymbols ()
        {
            m_symbolListBox.Items.Clear ();
            m_documentedSymbolSets.Clear ();
            if (null == SymbolManager)
                return;
            StringWriter text = new StringWriter ();
            XmlTextWriter writer = new XmlTextWriter (text);
            writer.WriteStartElement ("DocumentedSymbols");
            SymbolManager.GetDocumentedSymbols (writer);
            writer.WriteEndElement ();
            writer.Flush ();
            XmlDocument document = new XmlDocument ();
            document.LoadXml (text.ToString ());
            foreach (XmlElement symbol in document.SelectNodes ("//Symbol"))
            {
                XmlNode set = symbol.SelectSingleNode ("Set"), name = symbol.SelectSingleNode ("Name");
                if (null != name)
                    m_symbolListBox.Items.Add ((null == set || set.InnerText.Length == 0 ? "" : set.InnerText + ".") + name.InnerText);
                if (null != set && set.InnerText.Length > 0 && !m_documentedSymbolSets.Contains (set.InnerText))
                    m_documentedSymbolSets.Add (set.InnerText);
            }
        }

        /// <summary>The .NET symbol sets the framework publishes when none are required.</summary>
        private static readonly string[] s_standardSymbolSets = { "System.DateTime", "System.Environment", "System.Math", "System.Path", "System.String" };

        /// <summary>
        /// Records each symbol set (documented, or a standard .NET one) whose symbols a name of the expression resolves to:
        /// the name (or Name.Member) is found among the symbols that set publishes and not among those published without it.
        /// </summary>
        private void RecordUsedSymbolSets ()
        {
            if (null == SymbolManager)
                return;
            MatchCollection names = Regex.Matches (Regex.Replace (Expression, "\"[^\"]*\"", "\"\""), @"(?<![\w.])([A-Za-z_]\w*)(?:\s*\.\s*([A-Za-z_]\w*))?");
            if (0 == names.Count)
                return;
            ECContext without = SymbolManager.PublishSymbols (ContextObject, new StringCollection ());
            List<string> candidates = new List<string> (m_documentedSymbolSets);
            candidates.AddRange (s_standardSymbolSets);
            foreach (string set in candidates)
            {
                if (m_requiredSymbolSets.Contains (set))
                    continue;
                ECContext with = SymbolManager.PublishSymbols (ContextObject, new StringCollection { set });
                foreach (Match name in names)
                {
                    if (Resolves (with, name) && !Resolves (without, name))
                    {
                        m_requiredSymbolSets.Add (set);
                        break;
                    }
                }
            }
        }

        private static bool Resolves (ECContext context, Match name)
        {
            Symbol symbol = context.FindSymbol (name.Groups[1].Value);
            if (name.Groups[2].Success && symbol is NamespaceSymbol)
                symbol = ((NamespaceSymbol)symbol).Context.FindSymbol (name.Groups[2].Value);
            return null != symbol;
        }

        private string EvaluateForDisplay ()
        {
            try
            {
                object result = SymbolManager.EvaluateExpression (Expression, ContextObject, m_requiredSymbolSets);
                return null == result ? EvaluationFailedString : result.ToString ();
            }
            catch (Exception)
            {
                return EvaluationFailedString;
            }
        }

        protected virtual void OnExpressionDataChanged ()
        {
            SynchButtons ();
            ExpressionDataChanged?.Invoke (this, EventArgs.Empty);
        }
    }
}
