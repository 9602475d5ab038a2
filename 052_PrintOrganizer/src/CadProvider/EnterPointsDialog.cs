using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Bentley.Geometry;
using Bentley.MicroStation.Print;

namespace PrintOrganizer.CadProvider
{
    /// <summary>
    /// Form used to enter the points of a fence or volume.
    /// </summary>
    internal partial class EnterPointsDialog : Form
    {
        //  Private member declarations
        private bool m_ignoreNotifications;

        /// <summary>
        /// Constructor
        /// </summary>
        public EnterPointsDialog(DialogType dialogType)
        {
            //  Required to initialize variables
            InitializeComponent();

            //  Hook up to F1 key
            this.HelpRequested += new HelpEventHandler(EnterPointsDialog_HelpRequested);

            //  Initialize member variables
            m_dialogType = dialogType;
            // The Z column is hidden for fences. Unless the PointsMuSuPu setter filled them, its
            // cells stay empty, so PointsMuSuPu reports a zero Z and Points gives only the
            // origin's Z.
            if (m_dialogType == DialogType.Fence)
            {
                this.Text = LocalizableStrings.LABEL_PointsDialogTitleFence;
                m_labelEnterPoints.Text = LocalizableStrings.LABEL_EnterFencePoints;
                this.m_datagridViewPoints.Columns[2].Visible = false;
            }
            else
            {
                this.Text = LocalizableStrings.LABEL_PointsDialogTitleVolume;
                m_labelEnterPoints.Text = LocalizableStrings.LABEL_EnterVolumePoints;
            }

            m_ignoreNotifications = false;

            //  Initialize controls with setings
            this.m_datagridViewPoints.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            InitializeDialog();
        }

        /// <summary>
        /// Constructor that receives mu:su:pu conversion info
        /// </summary>
        public EnterPointsDialog(DialogType dialogType, double subPerMas, double posPerSub, DPoint3d masterModelGlobalOrigin)
            : this(dialogType)
        {
            // These ratios are set only after the chained constructor has run. m_unitsDefined
            // enables Points and makes edited cells normalize through UORs.
            m_subPerMas = subPerMas;
            m_posPerSub = posPerSub;
            m_masterModelGlobalOrigin = masterModelGlobalOrigin;
            m_unitsDefined = true;
            this.m_datagridViewPoints.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        }

        private void EnterPointsDialog_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            Utilities.ShowDialogHelp(this, "PrintOrganizerEnterPointsDialog");
            hlpevent.Handled = true;
        }

        /// <summary>
        /// Initializes the dialog with the current settings.
        /// </summary>
        private void InitializeDialog()
        {
            //  Set the minimum size of the dialog box to the size requested by the dialog box at design time
            this.MinimumSize = this.Size;

            //  Copy options used to init dialog controls.
            this.GetData();
        }

        /// <summary>
        /// Gets the data.
        /// </summary>
        private void GetData()
        {
            m_ignoreNotifications = true;

            m_ignoreNotifications = false;
        }


        // Points the points in the dialog box as working units of master units, sub units and positional units.
        // Each set of master:sub:positional units composes a point.
        public IList<PointMuSuPu> PointsMuSuPu
        {
            get
            {
                // The grid's last row is the uncommitted new row, which holds no point, so it is
                // left out. An empty grid yields an empty list.
                int countPoints = m_datagridViewPoints.Rows.Count - 1;
                IList<PointMuSuPu> points = new List<PointMuSuPu>(countPoints);
                for (int r = 0; r < countPoints; r++)
                {
                    DataGridViewRow dataGridViewRow = m_datagridViewPoints.Rows[r];
                    // Empty cells, or cells not holding a converted coordinate, count as 0:0:0.
                    CoordinateMuSuPuExt x = dataGridViewRow.Cells[0].Value as CoordinateMuSuPuExt;
                    if (x == null)
                        x = new CoordinateMuSuPuExt();
                    CoordinateMuSuPuExt y = dataGridViewRow.Cells[1].Value as CoordinateMuSuPuExt;
                    if (y == null)
                        y = new CoordinateMuSuPuExt();
                    CoordinateMuSuPuExt z = dataGridViewRow.Cells[2].Value as CoordinateMuSuPuExt;
                    if (z == null)
                        z = new CoordinateMuSuPuExt();

                    points.Add(new PointMuSuPu(x.Coordinate, y.Coordinate, z.Coordinate));
                }

                return points;
            }
            set
            {
                // The value must not be null, since foreach over null throws. Existing rows are
                // cleared first so the grid holds exactly the given points.
                IList<PointMuSuPu> points = value;
                m_datagridViewPoints.Rows.Clear();
                foreach (PointMuSuPu point in points)
                {
                    object[] row = {
                        new CoordinateMuSuPuExt(point.X),
                        new CoordinateMuSuPuExt(point.Y),
                        new CoordinateMuSuPuExt(point.Z)
                    };

                    this.m_datagridViewPoints.Rows.Add(row);
                }
            }
        }

        /// <summary>
        /// Gets the points currently entered in the dialog box. If FenceDialog, the 3rd member of the DPoint3d
        /// structure will always be 0. The member variable m_unitsDefined must first be set to true by using
        /// the constructor that received the requisite information about the design file and its referenced
        /// master design file.
        /// </summary>
        /// <value>The points.</value>
        public DPoint3d[] Points
        {
            get
            {
                // Returns null, not an empty array, unless the constructor taking unit ratios was
                // used.
                if (!m_unitsDefined)
                    return null;

                int countPoints = m_datagridViewPoints.Rows.Count - 1;
                DPoint3d[] point = new DPoint3d[countPoints];
                // Each result is in UORs shifted by the master model's global origin: a cell worth
                // 5 UORs with an origin X of 100 gives X 105.
                for (int r = 0; r < countPoints; r++)
                {
                    DataGridViewRow dataGridViewRow = m_datagridViewPoints.Rows[r];
                    CoordinateMuSuPuExt x = dataGridViewRow.Cells[0].Value as CoordinateMuSuPuExt;
                    // An empty cell leaves that component at zero, so it receives only the
                    // origin's value.
                    if (x != null)
                        point[r].X = x.ToUor(m_subPerMas, m_posPerSub);
                    x = dataGridViewRow.Cells[1].Value as CoordinateMuSuPuExt;
                    if (x != null)
                        point[r].Y = x.ToUor(m_subPerMas, m_posPerSub);
                    x = dataGridViewRow.Cells[2].Value as CoordinateMuSuPuExt;
                    if (x != null)
                        point[r].Z = x.ToUor(m_subPerMas, m_posPerSub);

                    // Adjust points by the value of the master model's global origin
                    point[r].X += m_masterModelGlobalOrigin.X;
                    point[r].Y += m_masterModelGlobalOrigin.Y;
                    point[r].Z += m_masterModelGlobalOrigin.Z;
                }

                return point;
            }
        }

        private DialogType m_dialogType;
        private double m_subPerMas;
        private double m_posPerSub;
        private DPoint3d m_masterModelGlobalOrigin;
        private bool m_unitsDefined;

        bool m_updating;

        private void m_datagridViewPoints_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Assigning the cell's Value below raises CellValueChanged again; this flag stops that
            // re-entry.
            if (m_updating)
                return;

            // Header cells report an index of -1.
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
                return;

            DataGridViewCell dataGridViewCell = m_datagridViewPoints.Rows[e.RowIndex].Cells[e.ColumnIndex];
            if (dataGridViewCell == null)
                return;

            // A value that is not a string gives null here, which parses to 0:0:0.
            string cellString = dataGridViewCell.Value as string;

            m_updating = true;

            if (m_unitsDefined)
            {
                // With unit ratios the typed value is normalized through UORs; otherwise it is
                // stored as parsed.
                dataGridViewCell.Value = new CoordinateMuSuPuExt(cellString, m_subPerMas, m_posPerSub);
            }
            else
            {
                dataGridViewCell.Value = new CoordinateMuSuPuExt(cellString);
            }

            m_updating = false;
        }
    }

    /// <summary>
    /// Contains working units as master units (MU), sub units (SU), and positional units (PU)
    /// public accessible as working units (MU:SU::PU).
    /// </summary>
    internal class CoordinateMuSuPuExt
    {
        private double Mu;
        private double Su;
        private double Pu;

        /// <summary>
        /// Default constructor
        /// </summary>
        public CoordinateMuSuPuExt()
        {
        }

        /// <summary>
        /// Constructor where a CoordinateMuSuPu holds the data
        /// </summary>
        /// <param name="coord"></param>
        public CoordinateMuSuPuExt(CoordinateMuSuPu coord)
        {
            this.Mu = coord.MU;
            this.Pu = coord.PU;
            this.Su = coord.SU;
        }

        /// <summary>
        /// Constructor for MU:SU:PU units .
        /// </summary>
        public CoordinateMuSuPuExt(string workingUnitsStr)
        {
            // The parse result is ignored; a null string leaves 0:0:0.
            TryParse(workingUnitsStr, out this.Mu, out this.Su, out this.Pu);
        }

        /// <summary>
        /// Constructor for MU:SU:PU units that converst to UORs based on caller
        /// provided ratio factors.
        /// </summary>
        public CoordinateMuSuPuExt(string workingUnitsStr, double subPerMas, double posPerSub)
        {
            // Only parsed input round-trips through UORs, so the stored parts are what
            // UorsToWorkingUnits returns for the same total. Null input stays 0:0:0.
            if (TryParse(workingUnitsStr, out this.Mu, out this.Su, out this.Pu))
            {
                double uor = ToUor(subPerMas, posPerSub);
                CadProvider.UorsToWorkingUnits(uor, subPerMas, posPerSub, out Mu, out Su, out Pu);
            }
        }

        /// <summary>
        /// Override toString method for MU:SU:PU units.
        /// </summary>
        public override string ToString()
        {
            // Up to four decimals with no trailing zeros: 1.23456 shows as 1.2346 and 2.5 as 2.5.
            // The colon form matches what TryParse reads back.
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.####}:{1:0.####}:{2:0.####}", Mu, Su, Pu);
        }

        /// <summary>
        /// Provides the values of the coordinate in terms of a CoordinateMuSuPu data type.
        /// </summary>
        public CoordinateMuSuPu Coordinate
        {
            get
            {
                return new CoordinateMuSuPu(this.Mu, this.Su, this.Pu);
            }
            set
            {
                this.Mu = value.MU;
                this.Su = value.SU;
                this.Pu = value.PU;
            }
        }

        /// <summary>
        /// Converts the working units to units of resolution (UOR).
        /// </summary>
        /// <param name="subPerMas"></param>
        /// <param name="posPerSub"></param>
        /// <returns></returns>
        public double ToUor(double subPerMas, double posPerSub)
        {
            double uor = 0;
            CadProvider.WorkingUnitsToUors(Mu, Su, Pu, subPerMas, posPerSub, out uor);

            return uor;
        }

        /// <summary>
        /// Parses input string holding MU:SU:PU units to numbers.
        ///
        /// String should have format: Mu:Su:Pu or Mu:Su or Mu
        /// </summary>
        /// <param name="workingUnitsStr">Input (MU:SU:PU) as string.</param>
        /// <param name="Mu">Output master unit (MU).</param>
        /// <param name="Su">Output sub unit (SU).</param>
        /// <param name="Pu">Output positional unit (PU).</param>
        /// <returns>False if input is null, otherwise true.</returns>
        private static bool TryParse(string workingUnitsStr, out double Mu, out double Su, out double Pu)
        {
            // Preinitialize outputs since a parse may be aborted.
            Mu = 0;
            Su = 0;
            Pu = 0;

            // Guard against bad input
            if (workingUnitsStr == null)
                return false;

            // Trim white space.
            workingUnitsStr = workingUnitsStr.Trim();

            // Split input based on ':' delimiter - avoids the regular expression vagaries
            // and best practices I do not know about.
            char[] delimiter = {':'};
            // Parts beyond the third are ignored, and a missing or unparsable part stays 0. For
            // example, "2:7" gives 2, 7, 0 and "abc:3" gives 0, 3, 0.
            string[] workingUnitsStrArray = workingUnitsStr.Split(delimiter);

            // Extract any available values
            double parseValue = 0;
            if (workingUnitsStrArray.Length > 0 &&
                double.TryParse(workingUnitsStrArray[0], System.Globalization.NumberStyles.Float, System.Globalization.NumberFormatInfo.InvariantInfo, out parseValue))
            {
                Mu = parseValue;
            }
            if (workingUnitsStrArray.Length > 1 &&
                double.TryParse(workingUnitsStrArray[1], System.Globalization.NumberStyles.Float, System.Globalization.NumberFormatInfo.InvariantInfo, out parseValue))
            {
                Su = parseValue;
            }
            if (workingUnitsStrArray.Length > 2 &&
                double.TryParse(workingUnitsStrArray[2], System.Globalization.NumberStyles.Float, System.Globalization.NumberFormatInfo.InvariantInfo, out parseValue))
            {
                Pu = parseValue;
            }

            // Make sure the signs, if any, are consistent. Ensure only MU, SU, or PU for negative sign.
            // This requirement is the result of the type of input with have to bring in and the limits
            // of working units in MicroStation (compared to Bentley Civil).
            if (workingUnitsStr.Contains("-"))
            {
                // A minus sign anywhere applies to the whole value, so it goes on the first
                // non-zero part only. "1:-5" and "-1:5" both become -1, 5, 0, and "0:-3:2" becomes
                // 0, -3, 2. All-zero input stays zero.
                Mu = Math.Abs(Mu);
                Su = Math.Abs(Su);
                Pu = Math.Abs(Pu);
                // Use first non-zero unit and make it negative making all the other numbers less than zero.
                if (Mu > 0)
                    Mu *= -1;
                else if (Su > 0)
                    Su *= -1;
                else if (Pu > 0)
                    Pu *= -1;
            }

            // Any non-null string succeeds, including an empty one, which gives 0:0:0.
            return true;
        }
    }
}
