/*
 * Edits one SmartGridFormat rule inside a DevExpress popup, either as a simple column, operator
 * and value choice or as a free-form custom expression. LoadFormat fills the controls from a
 * format and the available column names, and UpdateFormat writes the current choice back into a
 * format. Every change to a list, the value box or the expression editor calls PreviewText, which
 * writes the rule as text into the popup's owner editor. CanUpdate is set by LoadFormat and
 * cleared only by the Cancel button. Quote and Unquote convert between the typed value and the
 * literal stored in the format.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Torritix.Toad.SmartGrid;
using Torritix.Toad.SmartGrid.Model;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Nodes;
using Torritix.Toad.SmartGrid.Wizard;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTreeList;

namespace Torritix.Toad.SmartGrid.Wizard
{
    public partial class FormattingRule : UserControl
    {
        /// <summary>
        /// True after LoadFormat and false after Cancel. Nothing else in this class reads or sets
        /// it.
        /// </summary>
        public bool CanUpdate;

        public FormattingRule()
        {
            InitializeComponent();
            // The operator list is filled once here. LoadFormat later selects an operator by
            // matching Condition against these exact texts.
            foreach (string condition in SmartGridQueryForm.PredefinedOperators)
            {
                conditionList.AppendNode(new object[] { condition }, null);
            }
        }

        private void radioGroup1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0, or -1 when nothing is picked, shows the simple panel. Index 1 shows the
            // expression editor instead.
            pcSimple.Visible = radioGroup1.SelectedIndex < 1;
            pcSqlEditor.Visible = !pcSimple.Visible;

            if (radioGroup1.SelectedIndex < 1)
            {
                pcSqlEditor.Visible = false;
                pcSimple.Visible = true;
            }
            else
            {
                pcSqlEditor.Visible = true;
                pcSimple.Visible = false;
            }
            PreviewText();
        }

        public void LoadFormat(SmartGridFormat smartGridFormat, string[] columns)
        {
            CanUpdate = true;
            columnsList.ClearNodes();
            TreeListNode newNode;
            foreach (string columnName in columns)
            {
                newNode = columnsList.AppendNode(new object[] { columnName }, null);
                // A null CellsColumns is tolerated. Matching is by exact column name.
                if (smartGridFormat.CellsColumns != null && smartGridFormat.CellsColumns.Contains(columnName))
                {
                    newNode.Selected = true;
                }
            }

            if (smartGridFormat.IsSimple)
            {
                radioGroup1.SelectedIndex = 0;
                // If no operator text equals the stored Condition, no operator is selected.
                foreach (TreeListNode node in conditionList.Nodes)
                {
                    if (node.GetValue(0).ToString() == smartGridFormat.Condition)
                    {
                        node.Selected = true;
                        break;
                    }
                }

                // Shows the stored literal as plain text, for example 'it''s' becomes it's.
                this.textEdit1.Text = Unquote(smartGridFormat.Value);
                textEdit2.Text = smartGridFormat.CustomRule;
            }
            else
            {
                radioGroup1.SelectedIndex = 1;
                textEdit2.Text = smartGridFormat.CustomRule;
                // The hint is shown only while the custom rule is empty.
                gcHint.Visible = string.IsNullOrEmpty(textEdit2.Text);
            }

            // Called directly so the panels and the preview are set even when SelectedIndex
            // already had this value.
            radioGroup1_SelectedIndexChanged(null, null);
        }

        public void UpdateFormat(SmartGridFormat smartGridFormat)
        {
            // Any index other than 0, including -1, saves the rule as custom.
            smartGridFormat.IsSimple = radioGroup1.SelectedIndex == 0;
            if (smartGridFormat.IsSimple)
            {
                List<string> columnNameList = new List<string>();
                // Only the focused column is saved, so CellsColumns ends up with at most one name
                // and is empty when no column has focus.
                if (columnsList.FocusedNode != null)
                {
                    columnNameList.Add(columnsList.FocusedNode.GetValue(0).ToString());
                }
                smartGridFormat.CellsColumns = columnNameList.ToArray();

                // With no operator focused, the previous Condition is kept.
                if (conditionList.FocusedNode != null)
                {
                    smartGridFormat.Condition = conditionList.FocusedNode.GetValue(0).ToString();
                }
                smartGridFormat.Value = Quote(this.textEdit1.Text);
                // Each mode writes only its own fields, so the other mode's stored values stay as
                // they were.
                return;
            }
            smartGridFormat.CustomRule = this.textEdit2.Text;
        }

        private void simpleButton2_Click(object sender, EventArgs e)
        {
            CanUpdate = false;
            PopupContainerControl parent = (PopupContainerControl)Parent;
            parent.OwnerEdit.ClosePopup();
        }

        private void simpleButton1_Click(object sender, EventArgs e)
        {
            PopupContainerControl parent = (PopupContainerControl)Parent;
            parent.OwnerEdit.ClosePopup();
        }

        private void columnsList_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            PreviewText();
        }

        private void conditionList_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            PreviewText();
        }

        private void textEdit1_EditValueChanged(object sender, EventArgs e)
        {
            PreviewText();
        }

        private void textEdit2_TextChanged(object sender, EventArgs e)
        {
            PreviewText();
        }

        private void PreviewText()
        {
            // Parent must be a PopupContainerControl, or this cast throws.
            PopupContainerControl parent = (PopupContainerControl)Parent;
            // Nothing is previewed until both lists have a focused node, even in custom mode.
            if (columnsList.FocusedNode != null && conditionList.FocusedNode != null)
            {
                if (radioGroup1.SelectedIndex < 1)
                {
                    // Joins column, operator and quoted value with single spaces, for example
                    // Price, the chosen operator and abc give Price <operator> 'abc'.
                    parent.OwnerEdit.Text = columnsList.FocusedNode.GetValue(0).ToString()
                        + " "
                        + conditionList.FocusedNode.GetValue(0).ToString()
                        + " "
                        + Quote(this.textEdit1.Text);
                }
                else
                {
                    // Line breaks become spaces so the expression fits on one line of the owner
                    // editor.
                    parent.OwnerEdit.Text = (this.textEdit2.Text.Replace("\r\n", " "));
                }
            }
        }

        /// <summary>
        /// Numeric text, read as the evaluator reads numbers (a dot and no group separators),
        /// stays bare and anything else is wrapped in single quotes with embedded quotes doubled:
        /// "12.5" gives 12.5, "1,5" gives '1,5', "it's" gives 'it''s', and null gives ''.
        /// </summary>
        public static string Quote(string criteria)
        {
            if (criteria == null)
            {
                return "''";
            }

            decimal d;
            // Without AllowThousands, "1,5" is not read as a number, and the invariant culture
            // accepts only a dot as the decimal point.
            if (decimal.TryParse(criteria, NumberStyles.Number & ~NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out d))
            {
                return criteria;
            }
            return string.Format("'{0}'", criteria.Replace("'", "''"));
        }

        public static string Unquote(string str)
        {
            // Strips the quotes only when the text has at least two characters and starts and ends
            // with a quote, so a lone "'" is returned unchanged.
            if (!string.IsNullOrEmpty(str) && ((str.Length > 1) && str.StartsWith("'") && str.EndsWith("'")))
            {
                return str.Substring(1, str.Length - 2).Replace("''", "'");
            }
            return str;
        }
    }
}
