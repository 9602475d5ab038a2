using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Bentley.ECObjects.Instance;
using Bentley.Rules.UI;
using Xunit;

namespace Bentley.Rules.Tests
{
    public class EditorJobTests
    {
        // The editor is shown, the user picks the rule, clicks its parameter link, types 7 in the selector and
        // presses OK: the parameter takes the value and the editor validates the rule again.
        [Fact]
        public void ParameterSetThroughItsLinkRevalidatesTheRule()
        {
            IECInstance instance = RuleJobTests.CreateRuleInstance("this.Count > {_1_}", "3");
            instance["Description"].StringValue = "Count above {_1_}";
            RuleEditorForm form = new RuleEditorForm(new List<IECInstance> { instance }, typeof(RuleTarget));
            ParameterChangeEventArgs revalidated = null;
            form.EditorControl.ParameterSet += (sender, e) => revalidated = e;
            Timer user = new Timer { Interval = 200 };
            int step = 0;
            user.Tick += (sender, e) =>
            {
                if (++step == 1)
                {
                    FindControl<ListView>(form).Items[0].Selected = true;
                    string info = Regex.Match(form.EditorControl.SelectedECRule.RuleHtmlString, "info=\"([^\"]*)\"").Groups[1].Value;
                    RichTextBox box = FindControl<RuleViewReplaceControl>(form).RuleTextBox;
                    typeof(RichTextBox).GetMethod("OnLinkClicked", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(box, new object[] { new LinkClickedEventArgs("3#" + info) });
                    return;
                }
                foreach (Form open in Application.OpenForms)
                {
                    if (open is DefaultParameterSelector)
                    {
                        FindControl<TextBox>(open, "m_replacementTextBox").Text = "7";
                        FindControl<Button>(open, "m_okButton").PerformClick();
                        return;
                    }
                }
                if (revalidated != null || step > 25)
                {
                    user.Stop();
                    form.Close();
                }
            };
            user.Start();
            form.ShowDialog();

            Assert.NotNull(revalidated);
            Assert.Contains("7", form.EditorControl.ECRules[0].ToString());
        }

        [Fact]
        public void EditorBuiltFromARuleSetListsItsRules()
        {
            ECRuleSet set = new ECRuleSet("Set", "", System.Workflow.Activities.Rules.RuleChainingBehavior.None,
                new List<IECInstance> { RuleJobTests.CreateRuleInstance("{_1_} > 2", "this.Count") });
            using (RuleEditorControl editor = new RuleEditorControl(set, typeof(RuleTarget)))
            {
                Assert.Same(set, editor.SelectedECRuleSet);
                Assert.Equal("CountRule", editor.ECRules[0].Name);
            }
            using (RuleEditorControl editor = new RuleEditorControl("Named", new List<IECInstance> { RuleJobTests.CreateRuleInstance("{_1_} > 2", "this.Count") }, typeof(RuleTarget)))
                Assert.Equal("CountRule", editor.ECRules[0].Name);
        }

        private static T FindControl<T>(Control parent, string name = null) where T : Control
        {
            foreach (Control child in parent.Controls)
            {
                if (child is T && (name == null || child.Name == name))
                    return (T)child;
                T found = FindControl<T>(child, name);
                if (found != null)
                    return found;
            }
            return null;
        }
    }
}
