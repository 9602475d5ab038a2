namespace CPGraphic.Document
{
    /// <summary>
    /// Questa classe è utilizzata dalla form di stampa e dalla classe CPPrintProc per passare le informazioni
    /// sui riquadri dei fogli da stampare. E' il contrario di FormSheetBox in pratica
    /// </summary>
    public class CPSheetInfo
    {
        public TortaTix.Point.CPPoint3D GraduationOrigin { get; set; }
        public TortaTix.Point.CPPoint3D FrameOrigin { get; set; }
        public double LeftX { get; set; }
        public double BottomZ { get; set; }
        public double RightX { get; set; }
        public double Height { get; set; }
        public double InitialProgressive { get; set; }
        public double FinalProgressive { get; set; }
        public int SheetNumber { get; set; }

        public CPSheetInfo()
        {
            // Positive infinity marks each measure as not yet set, so a reader can tell an unset
            // value from a real zero. Origins stay null until the caller fills them.
            GraduationOrigin = null;
            FrameOrigin = null;
            LeftX = double.PositiveInfinity;
            BottomZ = double.PositiveInfinity;
            RightX = double.PositiveInfinity;
            Height = double.PositiveInfinity;
            InitialProgressive = double.PositiveInfinity;
            FinalProgressive = double.PositiveInfinity;
            // Zero means no sheet number has been given yet.
            SheetNumber = 0;
        }
    }
}
