using System;
using System.Globalization;
using System.Windows.Forms;
using Bentley.GeoCoordinates;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Interop;
using Bentley.Ustn;

/// <summary>The commands the add-in's keyins start, on the active model's coordinate system.</summary>
internal static partial class Module1
{
    internal static unsafe GeoCoordType66Handler* s_type66Handler;
    internal static unsafe ReprojectionSettingsManager* s_reprojectionSettingsManager;

    internal static void Info(string key, params object[] args)
    {
        GCSAddIn.Instance.MessageCenter.ShowInfoMessage(string.Format(CultureInfo.CurrentCulture, GeoCoordinateLocalization.GetLocalizedString(key), args), null, false);
    }

    internal static void Error(string key, params object[] args)
    {
        GCSAddIn.Instance.MessageCenter.ShowErrorMessage(string.Format(CultureInfo.CurrentCulture, GeoCoordinateLocalization.GetLocalizedString(key), args), null, false);
    }

    internal static unsafe DgnModelRef* ActiveModelRef
    {
        get { return (DgnModelRef*)ModelReference.Active.Handle; }
    }

    /// <summary>Stores gcs on the model as its coordinate system, its cartesian unit being the model's master unit.</summary>
    internal static unsafe int StoreGCS(BaseGeoCoordinateSystem gcs, DgnModelRef* modelRef, bool reprojectData)
    {
        MstnGCS* mstnGCS = MstnGCS.Create((BaseGCS*)gcs.Peer.ToPointer(), GeoCoordNative.Model(modelRef).UorPerMaster);
        MstnGCS* old = MstnGCS_FromModel(modelRef, true);
        if (null != old)
        {
            mstnGCS->m_paperScale = old->m_paperScale;
            MstnGCS.Free(old);
        }
        int status = MstnGCS_Store(mstnGCS, modelRef, true, true, reprojectData);
        MstnGCS.Free(mstnGCS);
        return status;
    }

    /// <summary>Shows the selector on the active model's system; OK assigns the chosen one and saves the favorites.</summary>
    internal static unsafe void JustShowDialog()
    {
        MstnGCS* current = MstnGCS_FromModel(ActiveModelRef, true);
        BaseGeoCoordinateSystem initial = null == current ? null : new BaseGeoCoordinateSystem(new IntPtr(current));
        using (SelectorForm selector = new SelectorForm(GeoCoordinateLocalization.GetLocalizedString("SelectGCS"), initial, MdlConfigVar.GetExpandedConfigVar("MS_GEOCOORDINATE_FAVORITESFILES"),
                                                        true, true, CreateImageList(), null, MdlConfigVar.GetExpandedConfigVar("MS_GEOCOORDINATE_ORGANIZATION")))
        {
            if (DialogResult.OK == selector.ShowDialog() && null != selector.SelectedGCS)
            {
                StoreGCS(selector.SelectedGCS, ActiveModelRef, false);
                selector.SaveFavorites();
                Info("GCSAssigned", selector.SelectedGCS.Name, ModelReference.Active.Name);
            }
        }
        if (null != initial)
            initial.Dispose();
        if (null != current)
            MstnGCS.Free(current);
    }

    /// <summary>The host stand-in keeps no placemarks: there is none to take a coordinate system from.</summary>
    internal static void placemark_GCSFromCmd()
    {
        Error("NoPlacemark");
    }

    /// <summary>Stores a copy of the source model's coordinate system as the active model's; false when it has none.</summary>
    internal static unsafe bool TakeGCS(ModelReference source)
    {
        MstnGCS* gcs = MstnGCS_FromModel((DgnModelRef*)source.Handle, true);
        if (null == gcs)
            return false;
        gcs->m_uorsPerUnit = ModelReference.Active.UorPerMaster;
        MstnGCS_Store(gcs, ActiveModelRef, true, true, false);
        using (BaseGeoCoordinateSystem taken = new BaseGeoCoordinateSystem(new IntPtr(gcs)))
            Info("GCSAssigned", taken.Name, ModelReference.Active.Name);
        MstnGCS.Free(gcs);
        return true;
    }

    /// <summary>Takes the coordinate system of the first reference attachment of the active model that has one.</summary>
    internal static void referenceGCS_GCSFromRefCmd()
    {
        foreach (ModelReference reference in ModelReference.Active.References)
        {
            if (TakeGCS(reference))
                return;
        }
        Error("NoReferenceGCS");
    }

    /// <summary>Gives every reference attachment of the active model the active model's coordinate system.</summary>
    internal static unsafe void referenceGCS_GCSToRefCmd()
    {
        MstnGCS* gcs = MstnGCS_FromModel(ActiveModelRef, true);
        if (null == gcs)
        {
            Error("NoActiveGCS");
            return;
        }
        if (0 == ModelReference.Active.References.Count)
            Error("NoReferences");
        foreach (ModelReference reference in ModelReference.Active.References)
        {
            gcs->m_uorsPerUnit = reference.UorPerMaster;
            MstnGCS_Store(gcs, (DgnModelRef*)reference.Handle, true, true, false);
            Info("GCSAssigned", new BaseGeoCoordinateSystem(new IntPtr(gcs)).Name, reference.Name);
        }
        MstnGCS.Free(gcs);
    }

    /// <summary>Takes the coordinate system of a design file chosen in the host's file dialog (its first model's).</summary>
    internal static void fromFile_GCSFromCmd()
    {
        string fileName;
        using (MSDocumentOpenDialogParams dialogParams = new MSDocumentOpenDialogParams())
        {
            dialogParams.SetFilterInfoString("*.dgn,Design Files");
            using (MSDocument document = MSDocumentManager.GetInstance().OpenDocumentDialog(dialogParams, FileListAttr.DESIGN_FILES, MSDocumentOpenMode.ReadOnly))
            {
                if (null == document)
                    return;
                fileName = document.GetFileName();
            }
        }
        ModelReference model = ModelReference.FromDesignFile(fileName);
        if (null == model || !TakeGCS(model))
            Error("NoDesignFiles");
    }

    internal static void EditSettings()
    {
        ShowDefaultReprojectionSettings();
    }
}
