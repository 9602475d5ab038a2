namespace Bentley.DgnReport
{
    using Bentley.EC.ReportingServices;
    using Bentley.Interop.MicroStationDGN;

    /// <summary>
    /// The settings of a design-file table report: a grid of text or a table of cells from a
    /// cell library.
    /// </summary>
    public interface IECDgnReportTemplate : IECReportTemplate
    {
        bool WrapText { get; }
        MsdTextJustification DetailTextAlignment { get; }
        bool AdjustColumnWidth { get; }
        bool ShowItemNumber { get; }
        string NullCharacter { get; }
        bool IsHorizontal { get; }
        double CellHeight { get; }
        double CellWidth { get; }
        string HeaderCell { get; }
        string DetailCell { get; }
        string HeaderTextStyle { get; }
        string DetailTextStyle { get; }
        string TitleTextStyle { get; }
        string MainHeaderCell { get; }
        string CellLibrary { get; }
        bool UseCellTag { get; }
    }
}
