namespace Bentley.topoGRAPH.Core
{
    /// <summary>
    /// Setters report success as a bool. The paper size and the working-unit size are set
    /// separately.
    /// </summary>
    public interface ITGSheetModel : ITGModel
    {
        //  Sets the paperFormName of the sheetModel
        bool SetPaperFormName(string paperFormName );
        //  Sets the form name of the formModel for the sheet model
        bool SetFormName(string formName);
        //  Sets the sheetModel origin in model coordinates
        bool SetOrigin(double x, double y);
        //  Sets the size of the sheetModel paper
        bool SetPaperSize(double width, double height);
        //  Sets the drawing scale ratio (units per paper)
        bool SetDrawingScale(double scale);
        //  Sets the geometry scale of the model
        bool SetGeometryScale(double scale);
        //  Sets the annotation scale or default scale of all annotation items
        bool SetAnnotationScale(double scale);
        //  Sets the planned scale, or where this model should be plotted at
        bool SetPlotScale(double scale);
        //  Sets the sheetModel size -left to right in working units
        bool SetSize(double width, double height);
        //  Gets sheet related information depending on the infoType
        string GetInfo(int infoType );
    }
}
