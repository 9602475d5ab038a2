// Stand-in for the print API: interface IFoundationPreferences.
using System;
using System.Collections.Generic;

namespace Bentley.MicroStation.Print
{
    public interface IFoundationPreferences
    {
        bool EnableVariableDefinitionMode { get; set; }
        int PrintDefsCreationFromModelMode { get; set; }
        bool EnableAutoOrientation { get; set; }
        bool EnableAutoRotate { get; set; }
        bool EnablePreserveScale { get; set; }
        bool EnableScaleClipping { get; set; }
        bool FormScalePriority { get; set; }
        bool MaximizeOnNewPrintArea { get; set; }
        bool SetLayoutFromSheet { get; set; }
        bool SetPlotStyleTableFromSheet { get; set; }
        bool IsEnableAutoOrientationCfgVarDefined { get; }
        bool IsEnableAutoRotateCfgVarDefined { get; }
        bool IsEnablePreserveScaleCfgVarDefined { get; }
        bool IsEnableScaleClippingCfgVarDefined { get; }
        bool IsEnableVariableDefinitionModeCfgVarDefined { get; }
        bool IsFormScalePriorityCfgVarDefined { get; }
        bool IsMaximizeOnNewPrintAreaCfgVarDefined { get; }
        bool IsPrintDefsCreationFromModelModeCfgVarDefined { get; }
        bool IsSetLayoutFromSheetCfgVarDefined { get; }
        bool IsSetPlotStyleTableFromSheetCfgVarDefined { get; }
        void ResetFromConfigVars();
        void Save();
    }
}
