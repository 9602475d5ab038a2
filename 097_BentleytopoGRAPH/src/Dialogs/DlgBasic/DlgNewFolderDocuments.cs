/*
 * Base dialog for entering the name of a new or renamed folder or document. The constructor takes
 * the names already in use, the current name and whether the item is new; Load then shows the
 * caption as the title. GetNextDocName proposes a free name, IsNameValid checks characters, and
 * NameAlreadyExists checks for clashes. SetControls and OnOK are virtual hooks that derived
 * dialogs override.
 */
namespace Bentley.topoGRAPH.Dialogs.DlgBasic
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Resources;
    using System.Windows.Forms;

    public class DlgNewFolderDocuments : DlgParent
    {
        private IContainer components;
        protected bool dontValidateName;
        private string defaultName;

        /// <summary>
        /// ExistingNames stays unset here, so a derived class must assign it before GetNextDocName
        /// or NameAlreadyExists is called.
        /// </summary>
        protected DlgNewFolderDocuments()
        {
            this.InitializeComponent();
            this.CreatedObjects = new List<object>();
        }

        /// <summary>
        /// defaultName is the name the item has now; when isNew is false, NameAlreadyExists accepts
        /// that name unchanged.
        /// </summary>
        public DlgNewFolderDocuments(string caption, string projectFolder, List<string> existingNames, string defaultName, bool isNew = true)
        {
            this.InitializeComponent();
            this.CreatedObjects = new List<object>();
            this.Caption = caption;
            this.ExistingNames = existingNames;
            this.ProjectFolder = projectFolder;
            this.IsNew = isNew;
            this.defaultName = defaultName;
        }
    
        private void DlgNewFolderDocuments_Load(object sender, System.EventArgs e)
        {
            // A null or empty caption keeps the title set from resources.
            if ((this.Caption != null) && (string.Empty != this.Caption))
            {
                this.Text = this.Caption;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgNewFolderDocuments));
            this.SuspendLayout();
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgNewFolderDocuments";
            this.Load +=new System.EventHandler(this.DlgNewFolderDocuments_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public List<object> CreatedObjects
        {
            get;
            set;
        }

        protected System.Collections.Generic.List<string> ExistingNames
        {
            get;
            set;
        }

        protected bool IsNew
        {
            get;
            set;
        }

        private string ProjectFolder
        {
            get;
            set;
        }

        public bool Changed { get; set; }
        private string Caption { get; set; }

        protected virtual bool SetControls()
        {
            return true;
        }
        /// <summary>
        /// Appends " (n)" until no existing name matches, ignoring case. For "Doc", with "doc" and
        /// "Doc (1)" taken, it returns "Doc (2)". The counter is never reset, so each try is
        /// currentDocName plus the next number. An empty list returns the input unchanged.
        /// </summary>
        protected string GetNextDocName(string currentDocName)
        {
            int nameIndex = 1;
            string nameSel = currentDocName;
            if (this.ExistingNames.Count > 0)
            {
                
                while (true)
                {
                    bool nameFound = false;
                    foreach (string name in this.ExistingNames)
                    {
                        if (string.Compare(name, nameSel, true) == 0)
                        {
                            nameFound = true;
                            break;
                        }
                    }

                    if (!nameFound)
                    {
                        break;
                    }
                    nameSel = string.Format("{0} ({1})", currentDocName, nameIndex++);
                }
            }

            return nameSel;
        }
        /// <summary>
        /// Trimming changes only the local copy, so the caller's string keeps its spaces. On
        /// failure the user sees an error before false is returned.
        /// </summary>
        protected bool IsNameValid(string name)
        {
            
            name = name.Trim();
            if (name.Length == 0)
            {
                SysaNix.CPUserMessage.ShowError(DlgNewDocumentStrings.String1, "", null, MessageBoxButtons.OK);
                
                return false;
            }

            char[] invalidChars = { '\\', '/', ':', '*', '?', '<', '>', '|', '"' };
            if (name.IndexOfAny(invalidChars) != -1)
            {
                SysaNix.CPUserMessage.ShowError(DlgNewDocumentStrings.String2, "", null, MessageBoxButtons.OK);
                return false;
            }
            
            return true;
        }
        /// <summary>
        /// On a rename, the untrimmed name is compared with defaultName, ignoring case, so keeping
        /// the old name is not a clash. Otherwise the trimmed name is checked against
        /// ExistingNames.
        /// </summary>
        protected bool NameAlreadyExists(string newName)
        {
            if (!IsNew && (string.Compare(newName, this.defaultName, true) == 0))
            {
                return false;
            }
            else
            {
                newName = newName.Trim();
                foreach (string name in this.ExistingNames)
                {
                    if (string.Compare(name, newName, true) == 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        protected virtual bool OnOK()
        {
            return true;
        }
   
      

    }
}
