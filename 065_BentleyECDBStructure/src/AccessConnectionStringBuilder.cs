/*
 * Exposes the Data Source, User ID, password and Encrypt Password entries of a
 * DbConnectionStringBuilder as typed properties for a property grid. Each property is labelled
 * with a category, a display name and a description. Every read and write goes straight through
 * the builder's indexer, so the wrapped builder is the only state. The Data Source property opens
 * DataSourceEditor, a modal file dialog filtered to .mdb files. SqlCeDataSourceEditor does the
 * same for .sdf files and is used by the SqlCe data source properties. Each editor returns the
 * chosen path when the dialog ends with OK, and otherwise returns whatever the base editor gives
 * back for the unchanged value.
 */
namespace Bentley.EC.DBStructure
{
    using System;
    using System.Data.Common;
    using System.Data.OleDb;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Windows.Forms;

    /// <summary>
    /// Access connection strnig builder wrapper.
    /// </summary>
    [DefaultProperty("DataSource")]
    internal class AccessWrapper : IConnectionStringBuilderWrapper
    {
        /// <summary>
        /// This is the builder every property reads and writes. Setting a value through its indexer
        /// updates the builder's connection string at once, so WrappedBuilder always reflects the
        /// edits.
        /// </summary>
        private DbConnectionStringBuilder m_connectionStringBuilder;
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="connectionStringBuilder"></param>
        public AccessWrapper(DbConnectionStringBuilder connectionStringBuilder)
        {
            // The reference is stored as given, so the caller and this wrapper share one builder
            // instance.
            m_connectionStringBuilder = connectionStringBuilder;
        }
        ///<summary>
        /// Data Source
        ///</summary>
        [DisplayName("Data Source")]
        [Category("Source")]
        [Description("Indicates the name of the database to connect to.")]
        [Editor(typeof(DataSourceEditor), typeof(UITypeEditor))]
        public string DataSource
        {
            get { return m_connectionStringBuilder["Data Source"].ToString(); }
            set { m_connectionStringBuilder["Data Source"] = value; }
        }
        ///<summary>
        /// User ID
        ///</summary>
        [Category("Security")]
        [Description("Indicates the name of the user.")]
        [DisplayName("User ID")]
        public string UserID
        {
            get { return m_connectionStringBuilder["User ID"].ToString(); }
            set { m_connectionStringBuilder["User ID"] = value; }
        }
        ///<summary>
        /// Password
        ///</summary>
        [DisplayName("Password")]
        [Category("Security")]
        [Description("Indicates the password.")]
        [PasswordPropertyText(true)]
        public string Password
        {
            // The password is kept under the provider's own keyword rather than a plain "Password"
            // key; the getter and the setter use the same keyword.
            get { return m_connectionStringBuilder["Jet OLEDB:Database Password"].ToString(); }
            set { m_connectionStringBuilder["Jet OLEDB:Database Password"] = value; }
        }
        ///<summary>
        /// Encrypt Password
        ///</summary>
        [DefaultValue(false)]
        [Category("Security")]
        [DisplayName("Encrypt Password")]
        [Description("Indicates whether to encrypt the password.")]
        public bool EncryptPassword
        {
            // Convert.ToBoolean accepts a stored bool or text such as "True" or "false" from a
            // parsed connection string. A null value yields false.
            get { return Convert.ToBoolean(m_connectionStringBuilder["Encrypt Password"]); }
            set { m_connectionStringBuilder["Encrypt Password"] = value; }
        }
        ///<summary>
        /// The wrapped connectionStringBuilder.
        ///</summary>
        [Browsable(false)]
        public DbConnectionStringBuilder WrappedBuilder
        {
            // Returns the same instance that was passed in, from which the final connection string
            // is read.
            get { return m_connectionStringBuilder; }
        }
    }

    internal class DataSourceEditor : UITypeEditor
    {
        /// <summary>
        /// One dialog is kept per editor instance. When the incoming value is null, the file name
        /// left from the previous edit is still shown.
        /// </summary>
        private OpenFileDialog ofd = new OpenFileDialog();
        /// <summary>
        /// Gets the edit style.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <returns></returns>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // Modal makes the grid show an ellipsis button that calls EditValue.
            return UITypeEditorEditStyle.Modal;
        }
        /// <summary>
        /// Edits an object's value.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="provider">The provider.</param>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Seeding FileName with the current value makes the dialog open on the existing path.
            if (value != null)
                ofd.FileName = value.ToString();
            ofd.Filter = "Microsoft Access Database (*.mdb)|*.mdb|All Files|*.*";
            ofd.ShowHelp = false;
            ofd.ShowReadOnly = false;
            ofd.Title = "Select Microsoft Access Database File";
            // A new path is returned only on OK. Cancelling falls through to the base editor,
            // which hands back the original value.
            if (ofd.ShowDialog() == DialogResult.OK)
                return ofd.FileName;
            return base.EditValue(context, provider, value);
        }
    }
    /// <summary>
    /// Same flow as DataSourceEditor, but filtered to .sdf files. It is attached to the SqlCe Data
    /// Source properties.
    /// </summary>
    internal class SqlCeDataSourceEditor : UITypeEditor
    {
        private OpenFileDialog ofd = new OpenFileDialog();
        /// <summary>
        /// Gets the edit style.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <returns></returns>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }
        /// <summary>
        /// Edits an object's value.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="provider">The provider.</param>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (value != null)
                ofd.FileName = value.ToString();
            ofd.Filter = "Microsoft Sql Server Compact Database (*.sdf)|*.sdf|All Files|*.*";
            ofd.ShowHelp = false;
            ofd.ShowReadOnly = false;
            ofd.Title = "Select Sql Server Compact Database File";
            if (ofd.ShowDialog() == DialogResult.OK)
                return ofd.FileName;
            return base.EditValue(context, provider, value);
        }
    }
}
