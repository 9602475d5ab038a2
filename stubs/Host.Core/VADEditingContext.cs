// Stand-in for the host program's view-attributes plug-in interface: the native editing context a view-attributes
// dialog works in (the view it edits and the view that is active).
public struct VADEditingContext
{
    public int ViewIndex;
    public int ActiveViewIndex;

    /// <summary>Which dialog edits the context: the view it was opened for.</summary>
    public struct Identity
    {
        public int selectedViewNumber;
    }

    public Identity DialogIdentity
    {
        get { return new Identity { selectedViewNumber = ViewIndex }; }
    }

    /// <summary>The view's settings as the dialog edits them: the overrides of the four clip-volume sections.</summary>
    public struct ModifiedData
    {
        public ClipVolumeOverrides forwardOverrides;
        public ClipVolumeOverrides backwardOverrides;
        public ClipVolumeOverrides cutOverrides;
        public ClipVolumeOverrides outsideOverrides;
    }

    public ModifiedData dataModified;

    /// <summary>Wrapped native handles of the context's models and their design files.</summary>
    public struct ModelRefHolder { public bool _wrapped; }
    public unsafe struct FileHolder { public Bentley.Ustn.MSDgnFile* _wrapped; }
    public struct ModelHandle { public FileHolder File; }
    public struct ModelHolder { public ModelHandle _wrapped; }

    private static unsafe readonly ModelHolder* s_activeModel = (ModelHolder*) System.Runtime.InteropServices.Marshal.AllocHGlobal (sizeof (ModelHolder));

    private static unsafe ModelHandle HandleOf (Bentley.Internal.MicroStation.ModelReference model)
    {
        ModelHandle handle = new ModelHandle ();
        handle.File._wrapped = null == model ? null : (Bentley.Ustn.MSDgnFile*) model.MSDgnFileIntPtr;
        return handle;
    }

    /// <summary>Whether the context has an active model.</summary>
    public ModelRefHolder activeModelRef2
    {
        get { return new ModelRefHolder { _wrapped = null != Bentley.Internal.MicroStation.ModelReference.Active }; }
    }

    public unsafe ModelHolder* activeModel
    {
        get
        {
            s_activeModel->_wrapped = HandleOf (Bentley.Internal.MicroStation.ModelReference.Active);
            return s_activeModel;
        }
    }

    /// <summary>The model of the session's design file that opened first.</summary>
    public ModelHandle defaultModelRef2
    {
        get
        {
            System.Collections.Generic.IList<Bentley.Internal.MicroStation.ModelReference> models = Bentley.Internal.MicroStation.ModelReference.Models;
            return HandleOf (models.Count > 0 ? models[0] : Bentley.Internal.MicroStation.ModelReference.Active);
        }
    }
}
