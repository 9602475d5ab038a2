using Bentley.Internal.MicroStation;
using TortaTix;
using TortaTix.Point;

namespace Bentley.topoGRAPH.Core
{
    /// <summary>
    /// Views are addressed by integer index, and IsValidIndex lets a caller check an index before
    /// using the other members.
    /// </summary>
    public interface ITGViewManager
    {
        // Gets which view is currently selected.
        int	GetSelectedView( ); 
        //  	Refreshes the view to redraw all elements. 
        bool RefreshView(int viewIndex); 
        //  	Redraws and scales all visible elements to fit view window. 
        bool Fit( int viewIndex); 
        //  	Fit the view to two points. 
        bool FitToPoints( int viewIndex, CPPoint3D LowerLeft, CPPoint3D UpperRight );	
        //	Create a temporary, no save, fence created by given points. 
        bool CreateFence( int viewIndex, CPPoint3DCollection points ); 
        //	Turn on the view. 
        bool TurnOn( int viewIndex ); 
	    //	Turn off the view. 
        bool TurnOff( int viewIndex ); 
	    //	Determines if the view index is valid.
        bool IsValidIndex( int viewIndex);
	    //	Check if the view is visible. 
        bool IsVisible( int viewIndex); 
        //	Creates a named view in the sheetModel. 
        bool CreateNamedView( int viewIndex, string viewName,
                              string viewDescription, string viewNameSpace,
                              double width, double height );	
        //	Attaches a named view to a particular sheet view. 
        bool AttachNamedViewToSheetView( string namedView, int sheetView );	
        // sets active view rotation
        bool RotateView( int viewIndex, double angle ); 
        //	Associate a model with a specified view. 
        bool SetModel(int viewIndex, ModelReference modelReference); 
    }
}
