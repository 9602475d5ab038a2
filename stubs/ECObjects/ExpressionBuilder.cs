// Stand-in for the EC object framework's UI: the expression editor control. A text box holds the expression, a list
// shows the symbols its symbol manager documents (double-click inserts one), a button evaluates the expression on the
// context object and shows the result (or EvaluationFailedString).
using System;
using System.Collections.Specialized;
using System.IO;
using System.Text;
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
        private bool m_dataIsReadOnly;

        public event EventHandler<EventArgs> ExpressionDataChanged;

        public ExpressionBuilder ()
        {
            m_expressionTextBox.Multiline = true;
            m_expressionTextBox.Dock = DockStyle.Top;
            m_expressionTextBox.Height = 60;
            m_expressionTextBox.TextChanged += delegate { OnExpressionDataChanged (); };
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

        public ECSymbolProviderManager SymbolManager { get; set; }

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
            }
        }

        private string EvaluateForDisplay ()
        {
            try
            {
                object result = SymbolManager.EvaluateExpression (Expression, ContextObject, m_requiredSymbolSets.Count > 0 ? m_requiredSymbolSets : null);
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
