/*
 * Runs a modal dialog that either picks or creates a cross-section template object and returns it
 * in Obj. One constructor works against a template library, so the user can pick an element,
 * platform or embankment from it, or define a new point or median. The other constructor takes an
 * existing object, locks its type and pre-fills its values. Load fills the type combo,
 * comboType_SelectedIndexChanged shows the fields for the chosen type, and buttonApply_Click
 * validates them, sets Obj and closes with DialogResult.OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Bentley.topoGRAPH.Dialogs.DlgBasic;
using SysaNix;
using TortaTix.Roads.Sections.Template;
using Janus.Windows.EditControls;
using Janus.Windows.UI.Dock;

namespace Bentley.topoGRAPH.Dialogs.Sections
{
    /// <summary>
    /// Diálogo para creación de un nuevo objeto en una biblioteca de secciones.
    /// </summary>
    public partial class DlgNewTemplateObject : DlgParent
    {
        #region Propiedades

        /// <summary>
        /// Biblioteca de secciones tipo.
        /// </summary>
        CPTemplateLib TemplateLib { get; set; }


        /// <summary>
        /// Objeto de la biblioteca de secciones tipo.
        /// </summary>
        public CPTemplateObject Obj { get; set; }
        #endregion

        /// <summary>
        /// Determina si el objeto de elemento de sección.
        /// </summary>
        bool IsTemplateElement { get; set; }

        #region Constructores

        /// <summary>
        /// Constructor.
        /// </summary>
        public DlgNewTemplateObject(CPTemplateLib templateLib)
        {
            InitializeComponent();

            // Library mode: Obj stays null, so Load leaves the type combo unselected, and the name
            // lists for element, platform and embankment are later read from this library.
            TemplateLib       = templateLib;
            IsTemplateElement = false;

        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public DlgNewTemplateObject(CPTemplateObject obj, bool IsElement = false)
        {
            InitializeComponent();

            // Edit mode: TemplateLib is null, so the handlers that list library items cannot be
            // used here, and Load reads Obj as either a point or a median.
            TemplateLib       = null;
            IsTemplateElement = IsElement;
            Obj               = obj;
        }
        #endregion

        private void DlgNewTemplateObject_Load(object sender, EventArgs e)
        {
            // The item values are TemplateObject enum members, and every other handler casts
            // SelectedValue back to that enum. The order of these five calls is the order shown to
            // the user.
            comboType.Items.Add(new UIComboBoxItem(DlgNewTemplateObjectStrings.String1, TemplateObject.Element));
            comboType.Items.Add(new UIComboBoxItem(DlgNewTemplateObjectStrings.String2, TemplateObject.Platform));
            comboType.Items.Add(new UIComboBoxItem(DlgNewTemplateObjectStrings.String3, TemplateObject.Embankment));
            comboType.Items.Add(new UIComboBoxItem(DlgNewTemplateObjectStrings.String4, TemplateObject.Point));
            comboType.Items.Add(new UIComboBoxItem(DlgNewTemplateObjectStrings.String5, TemplateObject.Median));

            if (Obj != null)
            {
                comboType.SelectedValue = Obj.TemplateObjectType;

                // Locking the type means that in edit mode Apply can only rebuild an object of the
                // same kind.
                comboType.ReadOnly = true;

                if (Obj.TemplateObjectType == TemplateObject.Point)
                {
                    CPTemplatePoint templatePoint = Obj as CPTemplatePoint;

                    // Use is written directly onto the caller's object during Load, so the change
                    // remains even if the dialog is cancelled.
                    templatePoint.Use = ObjectUse.CutAndFill;

                    // PositiveInfinity marks an unset coordinate and is shown as an empty box
                    // rather than a number.
                    if (templatePoint.Dx != Double.PositiveInfinity)
                        editDx.Value = templatePoint.Dx;
                    else
                        editDx.Value = null;

                    if (templatePoint.Dy != Double.PositiveInfinity)
                        editDy.Value = templatePoint.Dy;
                    else
                        editDy.Value = null;

                    // Only positive numbers are displayed. For example, the -1 that Apply stores
                    // when the box is left empty reloads as an empty box.
                    if (templatePoint.Number > 0)
                        editNumber.Value = templatePoint.Number;
                    else
                        editNumber.Value = null;

                    Text = DlgNewTemplateObjectStrings.String6;
                }
                else
                {
                    // Any object whose type is not Point is read as a CPMedian.
                    CPMedian templateMedian = Obj as CPMedian;

                    if (templateMedian.Slope != Double.PositiveInfinity)
                        editSlope.Value = templateMedian.Slope;
                    else
                        editSlope.Value = null;

                    if (templateMedian.Number > 0)
                        editNumber.Value = templateMedian.Number;
                    else
                        editNumber.Value = null;

                    Text = DlgNewTemplateObjectStrings.String7;
                }
            }
        }

        private void comboType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The list is cleared first so that switching types never mixes names from two
            // collections.
            comboName.Items.Clear();

            if ((TemplateObject)comboType.SelectedValue == TemplateObject.Element)
            {
                #region Points

                // Each item's value is the library object itself, so Apply later returns that same
                // reference, not a copy.
                foreach (CPTemplateElement el in TemplateLib.Elements)
                {
                    comboName.Items.Add(new UIComboBoxItem(el.Name, el));
                }

                comboName.Visible = true;
                labelName.Visible = true;

                labelSlope.Visible  = false;
                editSlope.Visible   = false;

                editDx.Visible    = false;
                labelDx.Visible   = false;

                editDy.Visible    = false;
                labelDy.Visible   = false;

                editNumber.Visible  = false;
                labelNumber.Visible = false;
                #endregion
            }
            else if ((TemplateObject)comboType.SelectedValue == TemplateObject.Platform)
            {
                #region plat

                foreach (CPPlatform el in TemplateLib.Platforms)
                {
                    comboName.Items.Add(new UIComboBoxItem(el.Name, el));
                }

                comboName.Visible = true;
                labelName.Visible = true;

                labelSlope.Visible  = false;
                editSlope.Visible   = false;

                editDx.Visible    = false;
                labelDx.Visible   = false;

                editDy.Visible    = false;
                labelDy.Visible   = false;

                editNumber.Visible  = false;
                labelNumber.Visible = false;

                #endregion
            }
            else if ((TemplateObject)comboType.SelectedValue == TemplateObject.Embankment)
            {
                #region slope

                foreach (CPEmbankment el in TemplateLib.Embankments)
                {
                    comboName.Items.Add(new UIComboBoxItem(el.Name, el));
                }

                comboName.Visible = true;
                labelName.Visible = true;

                labelSlope.Visible  = false;
                editSlope.Visible   = false;

                editDx.Visible    = false;
                labelDx.Visible   = false;

                editDy.Visible    = false;
                labelDy.Visible   = false;

                editNumber.Visible  = false;
                labelNumber.Visible = false;
                #endregion
            }
            else if ((TemplateObject)comboType.SelectedValue == TemplateObject.Point)
            {
                #region cppoint
                comboName.Visible = false;
                labelName.Visible = false;

                labelSlope.Visible    = false;
                editSlope.Visible     = false;

                labelDx.Visible = true;
                editDx.Visible  = true;
                editDy.Visible  = true;
                labelDy.Visible = true;

                labelNumber.Visible = true;

                // For a point, the number field is moved to the position of labelDummy and
                // editDummy; those two controls only supply coordinates here.
                labelNumber.Location = new Point(labelDummy.Location.X, labelDummy.Location.Y);

                editNumber.Visible = true;
                editNumber.Location = new Point(editDummy.Location.X, editDummy.Location.Y);

                #endregion
            }
            else if ((TemplateObject)comboType.SelectedValue == TemplateObject.Median)
            {
                #region slopeTxt
                labelSlope.Visible    = true;
                editSlope.Visible   = true;

                labelNumber.Visible = true;

                // For a median, the Dy row is hidden, so the number field takes over its position.
                labelNumber.Location = new Point(labelDy.Location.X, labelDy.Location.Y);

                editNumber.Visible = true;
                editNumber.Location = new Point(editDy.Location.X, editDy.Location.Y);

                comboName.Visible = false;
                labelName.Visible = false;

                labelDx.Visible = false;
                editDx.Visible  = false;
                editDy.Visible  = false;
                labelDy.Visible = false;
                #endregion
            }
        }

        private void buttonApply_Click(object sender, EventArgs e)
        {
            // This happens in library mode when Apply is pressed before any type is chosen.
            if (comboType.SelectedValue == null)
            {
                CPUserMessage.ShowWarning(DlgNewTemplateObjectStrings.String8);
                return;
            }

            if ((TemplateObject)comboType.SelectedValue == TemplateObject.Element ||
                (TemplateObject)comboType.SelectedValue == TemplateObject.Embankment||
                (TemplateObject)comboType.SelectedValue == TemplateObject.Platform)
            {
                if (comboName.SelectedIndex == -1)
                {
                    CPUserMessage.ShowWarning(DlgNewTemplateObjectStrings.String9);
                    return;
                }

                // For the three library types, Obj becomes the existing library object chosen by
                // name; no new object is built.
                Obj = (CPTemplateObject)comboName.SelectedValue;

            }
            else if ((TemplateObject)comboType.SelectedValue == TemplateObject.Point)
            {

                // A number of -1 stands for "no number" and is kept when editNumber is left empty.
                Double dx     = 0;
                Double dy     = 0;
                int number = -1;


                if (editDx.Value == null)
                {
                    CPUserMessage.ShowWarning(DlgNewTemplateObjectStrings.String10);
                    return;
                }

                dx = Convert.ToDouble(editDx.Value);

                if (editDy.Value == null)
                {
                    CPUserMessage.ShowWarning(DlgNewTemplateObjectStrings.String11);
                    return;
                }

                dy = Convert.ToDouble(editDy.Value);

                // The point (0,0) is rejected for library points but accepted when the dialog was
                // opened with IsElement true. For example, dx=0, dy=0 warns in library mode but
                // passes for a template element.
                if (dy == 0 && dx == 0 && !IsTemplateElement)
                {
                    CPUserMessage.ShowWarning(DlgNewTemplateObjectStrings.String12);
                    return;
                }

                if (editNumber.Value != null)
                {
                    number = Convert.ToInt32(editNumber.Value);
                }

                // A new point is always created, even in edit mode, so the caller must read Obj
                // after an OK result instead of relying on the object it passed in.
                CPTemplatePoint templatePoint = new CPTemplatePoint();
                templatePoint.Dx     = dx;
                templatePoint.Dy     = dy;
                templatePoint.Number = number;

                Obj = templatePoint;

            }
            else if ((TemplateObject)comboType.SelectedValue == TemplateObject.Median)
            {
                Double slope = 0;
                int number = -1;

                if (editSlope.Value == null)
                {
                    CPUserMessage.ShowWarning(DlgNewTemplateObjectStrings.String13);
                    return;
                }

                slope = Convert.ToDouble(editSlope.Value);

                // A slope of 0 is accepted and only negative values are rejected. For example,
                // -0.5 warns while 0.00 passes.
                if (slope < 0)
                {
                    CPUserMessage.ShowWarning(DlgNewTemplateObjectStrings.String14);
                    return;
                }

                if (editNumber.Value != null)
                {
                    number = Convert.ToInt32(editNumber.Value);
                }

                // As with points, a new median replaces Obj rather than updating the object that
                // was passed in.
                CPMedian templateMedian = new CPMedian();
                templateMedian.Slope  = slope;
                templateMedian.Number = number;

                Obj = templateMedian;
            }

            // Only a valid path reaches this line; each failed check returns early and leaves the
            // dialog open. Cancel needs no code, because buttonCancel carries DialogResult.Cancel.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void editDx_TextChanged(object sender, EventArgs e)
        {
            // The Focused check limits this handler to typing by the user, so values written from
            // code in Load are not checked.
            if (editDx.Focused == true && comboType.SelectedValue != null)
            {
                TemplateObject type = (TemplateObject)comboType.SelectedValue;

                if (type == TemplateObject.Point)
                {
                    if (editDx.Text != null && editDx.Text.Length > 0)
                    {
                        // Only a leading minus on Dx is caught, and Dy is not checked here, so dy
                        // may still be negative.
                        if (editDx.Text[0] == '-')
                        {
                            // Clearing the text raises TextChanged again, but the empty text stops
                            // the nested call at the length check. Focus is then passed to editDy
                            // and back to editDx before the message is shown.
                            editDx.Text = "";
                            editDy.Focus();
                            editDx.Focus();

                            CPUserMessage.Show(DlgNewTemplateObjectStrings.OnlyPositiveNumber, MessageType.Message);
                        }
                    }
                }
            }
        }
    }
}
