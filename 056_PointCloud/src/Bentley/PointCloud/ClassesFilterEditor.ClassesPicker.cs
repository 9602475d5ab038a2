using System.Windows.Forms;

namespace Bentley.PointCloud
{
    public partial class ClassesFilterEditor
    {
        private partial class ClassesPickerControl
        {
            /// <summary>
            /// One checked entry per classification of the export's mask (32 bytes, 256 classes);
            /// checking or clearing an entry sets or clears its bit.
            /// </summary>
            public unsafe ClassesPickerControl(MExportOptions options)
            {
                m_options = options;
                InitializeComponent();
                if (null == m_options)
                    return;

                PointCloudExportOptionsExt* opt = m_options.Get();
                for (int idx = 0; idx < 256; idx++)
                    checkedListBox1.Items.Add(Utilities.GetLocalizedString("Class") + " " + idx, 0 != ((1 << idx % 8) & opt->ClassificationMask[idx >> 3]));
                checkedListBox1.ItemCheck += new ItemCheckEventHandler(OnItemCheck);
            }

            private unsafe void OnItemCheck(object sender, ItemCheckEventArgs e)
            {
                PointCloudExportOptionsExt* opt = m_options.Get();
                int index = e.Index >> 3;
                int bit = e.Index % 8;
                if (CheckState.Checked == e.NewValue)
                    opt->ClassificationMask[index] = (byte)((1 << bit) | opt->ClassificationMask[index]);
                else
                    opt->ClassificationMask[index] = (byte)(~(1 << bit) & opt->ClassificationMask[index]);
            }

            private void ReleaseManagedResources()
            {
                if (null != components)
                    components.Dispose();
            }
        }
    }
}
