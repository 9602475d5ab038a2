/*
 * Lets the user choose between the radioOnly and radioAll options for a section profile, and
 * reports the choice as DeleteAll once OK is pressed. The constructor decides whether the
 * single-stake option is available. The Load handler builds the title and the radioOnly label from
 * the profile info and stake name. The OK handler records which option was checked.
 */
using System;

using TortaTix.Roads.Sections;
using Bentley.topoGRAPH.Dialogs.DlgBasic;


namespace Bentley.topoGRAPH.Dialogs.Sections
{
    public partial class DlgDeleteProfile : DlgBasic.DlgParent                     
    {
        private readonly String StakeName;

        private readonly CPSectionProfileInfo ProfileInfo;

        public Boolean DeleteAll { get; set; }

        public String ProfileTypeStr { get; set; }

        public DlgDeleteProfile(String stakeName, CPSectionProfileInfo profileInfo, CPSectionProfile currentProfile)
        {
            InitializeComponent();

            this.StakeName = stakeName;
            this.ProfileInfo = profileInfo;

            // The single-stake option is disabled and radioAll is preselected when there is no
            // current profile, when it has no points, or when the profile type is EndArea.
            if (currentProfile == null || currentProfile.Points.Count == 0 || profileInfo.Type == ProfileType.EndArea)
            {
                this.radioOnly.Enabled = false;
                this.radioAll.Checked = true;
            }
        }

        /// <summary>
        /// Runs after the constructor, so StakeName and ProfileInfo are set. Example: a Measurement
        /// profile numbered 3 and named Cut gives String2 + "3 - Cut". A type not listed in the
        /// switch leaves ProfileTypeStr unchanged.
        /// </summary>
        private void DlgDeleteProfile_Load(object sender, EventArgs e)
        {            
            switch (ProfileInfo.Type)
            {
                case ProfileType.NaturalTerrain:
                    ProfileTypeStr = DlgDeleteProfileStrings.String1;
                    break;
                case ProfileType.Measurement:
                    ProfileTypeStr = DlgDeleteProfileStrings.String2 + ProfileInfo.MeasurementNumber + " - " + ProfileInfo.Name;
                    break;
                case ProfileType.Project:
                    ProfileTypeStr = DlgDeleteProfileStrings.String3 + " - " + ProfileInfo.Name;
                    break;
                case ProfileType.EndArea:
                    ProfileTypeStr = DlgDeleteProfileStrings.String4;
                    break;
                case ProfileType.Generic:
                    ProfileTypeStr = DlgDeleteProfileStrings.Generic + " - " + ProfileInfo.Name;
                    break;
            }
            
            this.Text = DlgDeleteProfileStrings.String4 + ": " + ProfileTypeStr;
            this.radioOnly.Text = this.radioOnly.Text + " " + StakeName;            
        }

        /// <summary>
        /// DeleteAll is true only when radioAll is checked. Cancelling skips this handler, which
        /// leaves DeleteAll as it was.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.OK;

            // Seta a flag de deletar tudo
            this.DeleteAll = this.radioAll.Checked;

            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }
    }
}
