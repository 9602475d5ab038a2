/*
 * Hosts up to four OpenGL rendering engines in docked panels and turns their mouse, keyboard and
 * selection callbacks into drawing, selection, snapping and study work for one graphic document.
 * Each engine event is converted from screen to world coordinates and shown in the status boxes.
 * It is then handed, in a fixed order, to the menu, selection, object, traverse and study
 * managers, and their results are re-raised as this control's own events. MouseOp,
 * ObjectManager.ObjectCreation, currentEngineIdx and WorldPt are the shared state that decides
 * which manager reacts. The engines exist only after the Load handler runs, so anything that
 * indexes Engines needs Load to have happened first.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Janus.Windows.UI.Dock;
using Bentley.topoGRAPH.EngineViewer.Managers;
using CPGraphic.Document;
using TortaTix.Point;
using SysaNix;
using TortaTix;
using System.Diagnostics;
using CPEngineControl;
using CPEngineControl.Interfaces;
using CPGraphic.GraphObject;
using Bentley.topoGRAPH.EngineViewer.Managers.AlignmentStudy;
using CPEngineControl.Events;
using TortaTix.Surveying;
using CPAppConfig;
using TortaTix.Roads.HorizontalAlignment;
using Bentley.topoGRAPH.CustomCursors;
using Bentley.topoGRAPH.EngineViewer.ObjectCreation;
using CPGraphic.Symbol;
using System.Drawing;
using CPEngineControl.OpenGL;
using TortaTix.Roads.Sections.Volumes;
using TortaTix.Roads.Sections;
using TortaTix.Roads.VerticalAlignment;
using CPGraphic.Document.Settings;
using TortaTix.Roads;
using CPGraphic.Document.Structure;

namespace Bentley.topoGRAPH.EngineViewer
{
  public partial class CPGraphView : UserControl
  {
    /// <summary>
    /// Backing delegates for the public events below. Handlers in this class invoke them directly
    /// after a null check, so an event with no subscribers is simply skipped.
    /// </summary>
    private KeyUpPressedEventHandler keyUpPressed;
    private KeyDownPressedEventHandler keyDownPressed;
    private ObjectCreationEndedEventHandler objectCreationEnded;
    private ObjectCreatedEventHandler objectCreated;
    private ObjectSelectedEventHandler objectSelected;
    private ObjectChangedEventHandler objectChanged;
    private ObjectMovedEventHandler objectMoved;
    private ObjectRotatedEventHandler objectRotated;
    private ObjectRemovedEventHandler objectRemoved;
    private PHICreatedEventHandler phiCreated;
    private HorizontalStudyCreatedEventHandler horizontalStudyCreated;
    private VerticalStudyCreatedEventHandler verticalStudyCreated;
    private TraverseSequenceEndedEventHandler traverseSequenceEnded;
    private CarriagewaySideChangedEventHandler carriagewaySideChanged;
    private ShowPointsChangedEventHandler showPointsChanged;
    private VolumeChangedEventHandler volumeChanged;

    /// <summary>
    /// These custom accessors update the backing delegate without a lock. Each pass combines the
    /// handler into a snapshot and retries until no other thread has replaced the field in between.
    /// Every event below repeats this pattern exactly. This event is raised from engine_KeyDown
    /// when the Up arrow key is pressed in an engine.
    /// </summary>
    public event KeyUpPressedEventHandler KeyUpPressed {
       add {
          KeyUpPressedEventHandler current = this.keyUpPressed;
          while (true) {
             KeyUpPressedEventHandler snapshot = current;
             KeyUpPressedEventHandler updated = (KeyUpPressedEventHandler)Delegate.Combine(snapshot, value);
             // CompareExchange stores updated only if the field still holds the snapshot, and it
             // always returns the value that was actually there.
             current = System.Threading.Interlocked.CompareExchange<KeyUpPressedEventHandler>(ref this.keyUpPressed, updated, snapshot);
             // The object cast forces a reference comparison, so the loop ends only when the exact
             // snapshot instance was still stored. Any other instance, even one that compares
             // equal as a delegate, causes another pass.
             if (current == (object)snapshot) {
                break;
             }
          }
       }
       // Removal mirrors the add loop. Delegate.Remove drops the last matching entry from the
       // invocation list, and removing a handler that was never added leaves the list unchanged.
       remove {
          KeyUpPressedEventHandler current = this.keyUpPressed;
          while (true) {
             KeyUpPressedEventHandler snapshot = current;
             KeyUpPressedEventHandler updated = (KeyUpPressedEventHandler)Delegate.Remove(snapshot, value);
             current = System.Threading.Interlocked.CompareExchange<KeyUpPressedEventHandler>(ref this.keyUpPressed, updated, snapshot);
             if (current == (object)snapshot) {
                break;
             }
          }
       }
    }

    /// <summary>
    /// Raised from engine_KeyDown when the Down arrow key is pressed in an engine.
    /// </summary>
    public event KeyDownPressedEventHandler KeyDownPressed {
       add {
          KeyDownPressedEventHandler current = this.keyDownPressed;
          while (true) {
             KeyDownPressedEventHandler snapshot = current;
             KeyDownPressedEventHandler updated = (KeyDownPressedEventHandler)Delegate.Combine(snapshot, value);
             current = System.Threading.Interlocked.CompareExchange<KeyDownPressedEventHandler>(ref this.keyDownPressed, updated, snapshot);
             if (current == (object)snapshot) {
                break;
             }
          }
       }
       remove {
          KeyDownPressedEventHandler current = this.keyDownPressed;
          while (true) {
             KeyDownPressedEventHandler snapshot = current;
             KeyDownPressedEventHandler updated = (KeyDownPressedEventHandler)Delegate.Remove(snapshot, value);
             current = System.Threading.Interlocked.CompareExchange<KeyDownPressedEventHandler>(ref this.keyDownPressed, updated, snapshot);
             if (current == (object)snapshot) {
                break;
             }
          }
       }
    }

    /// <summary>
    /// Raised by OnEndObjectCreation before MouseOp is reset and ObjectManager.ObjectCreation is
    /// cleared, so handlers still see the ending operation in place.
    /// </summary>
    public event ObjectCreationEndedEventHandler ObjectCreationEnded {
       add {
          ObjectCreationEndedEventHandler current = this.objectCreationEnded;
          while (true) {
             ObjectCreationEndedEventHandler snapshot = current;
             ObjectCreationEndedEventHandler updated = (ObjectCreationEndedEventHandler)Delegate.Combine(snapshot, value);
             current = System.Threading.Interlocked.CompareExchange<ObjectCreationEndedEventHandler>(ref this.objectCreationEnded, updated, snapshot);
             if (current == (object)snapshot) {
                break;
             }
          }
       }
       remove {
          ObjectCreationEndedEventHandler current = this.objectCreationEnded;
          while (true) {
             ObjectCreationEndedEventHandler snapshot = current;
             ObjectCreationEndedEventHandler updated = (ObjectCreationEndedEventHandler)Delegate.Remove(snapshot, value);
             current = System.Threading.Interlocked.CompareExchange<ObjectCreationEndedEventHandler>(ref this.objectCreationEnded, updated, snapshot);
             if (current == (object)snapshot) {
                break;
             }
          }
       }
    }

    /// <summary>
    /// Raised only through the public OnObjectCreated method, with the object passed to it.
    /// </summary>
    public event ObjectCreatedEventHandler ObjectCreated   {
       add {
          ObjectCreatedEventHandler current = this.objectCreated;
          while (true) {
             ObjectCreatedEventHandler snapshot = current;
             ObjectCreatedEventHandler updated = (ObjectCreatedEventHandler)Delegate.Combine(snapshot, value);
             current = System.Threading.Interlocked.CompareExchange<ObjectCreatedEventHandler>(ref this.objectCreated, updated, snapshot);
             if (current == (object)snapshot) {
                break;
             }
          }
       }
       remove {
          ObjectCreatedEventHandler current = this.objectCreated;
          while (true) {
             ObjectCreatedEventHandler snapshot = current;
             ObjectCreatedEventHandler updated = (ObjectCreatedEventHandler)Delegate.Remove(snapshot, value);
             current = System.Threading.Interlocked.CompareExchange<ObjectCreatedEventHandler>(ref this.objectCreated, updated, snapshot);
             if (current == (object)snapshot) {
                break;
             }
          }
       }
    }

    /// <summary>
    /// Raised with the current selection after picks, select-all and manager selections. It is
    /// raised with null when the selection is cleared or a mouse release leaves nothing selected,
    /// so handlers must accept null.
    /// </summary>
    public event ObjectSelectedEventHandler ObjectSelected {
       add {
          ObjectSelectedEventHandler current = this.objectSelected;
          while (true) {
             ObjectSelectedEventHandler snapshot = current;
             ObjectSelectedEventHandler updated = (ObjectSelectedEventHandler)Delegate.Combine(snapshot, value);
             current = System.Threading.Interlocked.CompareExchange<ObjectSelectedEventHandler>(ref this.objectSelected, updated, snapshot);
             if (current == (object)snapshot) {
                break;
             }
          }
       }
       remove {
          ObjectSelectedEventHandler current = this.objectSelected;
          while (true) {
             ObjectSelectedEventHandler snapshot = current;
             ObjectSelectedEventHandler updated = (ObjectSelectedEventHandler)Delegate.Remove(snapshot, value);
             current = System.Threading.Interlocked.CompareExchange<ObjectSelectedEventHandler>(ref this.objectSelected, updated, snapshot);
             if (current == (object)snapshot) {
                break;
             }
          }
       }
    }

    /// <summary>
    /// Forwarded unchanged from the ObjectManager event subscribed in the constructor.
    /// </summary>
    public event ObjectChangedEventHandler ObjectChanged   {
       add {
          ObjectChangedEventHandler current = this.objectChanged;
          while (true) {
             ObjectChangedEventHandler snapshot = current;
             ObjectChangedEventHandler updated = (ObjectChangedEventHandler)Delegate.Combine(snapshot, value);
             current = System.Threading.Interlocked.CompareExchange<ObjectChangedEventHandler>(ref this.objectChanged, updated, snapshot);
             if (current == (object)snapshot) {
                break;
             }
          }
       }
       remove {
          ObjectChangedEventHandler current = this.objectChanged;
          while (true) {
             ObjectChangedEventHandler snapshot = current;
             ObjectChangedEventHandler updated = (ObjectChangedEventHandler)Delegate.Remove(snapshot, value);
             current = System.Threading.Interlocked.CompareExchange<ObjectChangedEventHandler>(ref this.objectChanged, updated, snapshot);
             if (current == (object)snapshot) {
                break;
             }
          }
       }
    }

    /// <summary>
    /// Forwarded unchanged from the ObjectManager ObjectMoved event subscribed in the constructor.
    /// </summary>
    public event ObjectMovedEventHandler ObjectMoved   {
       add {
          ObjectMovedEventHandler current = this.objectMoved;
          while (true) {
             ObjectMovedEventHandler snapshot = current;
             ObjectMovedEventHandler updated = (ObjectMovedEventHandler)Delegate.Combine(snapshot, value);
             current = System.Threading.Interlocked.CompareExchange<ObjectMovedEventHandler>(ref this.objectMoved, updated, snapshot);
             if (current == (object)snapshot) {
                break;
             }
          }
       }
       remove {
          ObjectMovedEventHandler current = this.objectMoved;
          while (true) {
             ObjectMovedEventHandler snapshot = current;
             ObjectMovedEventHandler updated = (ObjectMovedEventHandler)Delegate.Remove(snapshot, value);
             current = System.Threading.Interlocked.CompareExchange<ObjectMovedEventHandler>(ref this.objectMoved, updated, snapshot);
             if (current == (object)snapshot) {
                break;
             }
          }
       }
    }

    /// <summary>
    /// Raised from the public ObjectManager_ObjectRotated method with the rotated objects.
    /// </summary>
    public event ObjectRotatedEventHandler ObjectRotated   {
       add {
          ObjectRotatedEventHandler current = this.objectRotated;
          while (true) {
             ObjectRotatedEventHandler snapshot = current;
             ObjectRotatedEventHandler updated = (ObjectRotatedEventHandler)Delegate.Combine(snapshot, value);
             current = System.Threading.Interlocked.CompareExchange<ObjectRotatedEventHandler>(ref this.objectRotated, updated, snapshot);
             if (current == (object)snapshot) {
                break;
             }
          }
       }
       remove {
          ObjectRotatedEventHandler current = this.objectRotated;
          while (true) {
             ObjectRotatedEventHandler snapshot = current;
             ObjectRotatedEventHandler updated = (ObjectRotatedEventHandler)Delegate.Remove(snapshot, value);
             current = System.Threading.Interlocked.CompareExchange<ObjectRotatedEventHandler>(ref this.objectRotated, updated, snapshot);
             if (current == (object)snapshot) {
                break;
             }
          }
       }
    }

    /// <summary>
    /// Raised by ObjectManager and by DeleteObjects. Having any subscriber changes delete
    /// behaviour: DeleteObjects then only hands the selection to the handlers and neither confirms
    /// nor deletes anything itself.
    /// </summary>
    public event ObjectRemovedEventHandler ObjectRemoved   {
       add {
          ObjectRemovedEventHandler current = this.objectRemoved;
          while (true) {
             ObjectRemovedEventHandler snapshot = current;
             ObjectRemovedEventHandler updated = (ObjectRemovedEventHandler)Delegate.Combine(snapshot, value);
             current = System.Threading.Interlocked.CompareExchange<ObjectRemovedEventHandler>(ref this.objectRemoved, updated, snapshot);
             if (current == (object)snapshot) {
                break;
             }
          }
       }
       remove {
          ObjectRemovedEventHandler current = this.objectRemoved;
          while (true) {
             ObjectRemovedEventHandler snapshot = current;
             ObjectRemovedEventHandler updated = (ObjectRemovedEventHandler)Delegate.Remove(snapshot, value);
             current = System.Threading.Interlocked.CompareExchange<ObjectRemovedEventHandler>(ref this.objectRemoved, updated, snapshot);
             if (current == (object)snapshot) {
                break;
             }
          }
       }
    }

    /// <summary>
    /// Raised with the picked point each time the PHI creation tool reports a created point.
    /// </summary>
    public event PHICreatedEventHandler PHICreated   {
       add {
          PHICreatedEventHandler current = this.phiCreated;
          while (true) {
             PHICreatedEventHandler snapshot = current;
             PHICreatedEventHandler updated = (PHICreatedEventHandler)Delegate.Combine(snapshot, value);
             current = System.Threading.Interlocked.CompareExchange<PHICreatedEventHandler>(ref this.phiCreated, updated, snapshot);
             if (current == (object)snapshot) {
                break;
             }
          }
       }
       remove {
          PHICreatedEventHandler current = this.phiCreated;
          while (true) {
             PHICreatedEventHandler snapshot = current;
             PHICreatedEventHandler updated = (PHICreatedEventHandler)Delegate.Remove(snapshot, value);
             current = System.Threading.Interlocked.CompareExchange<PHICreatedEventHandler>(ref this.phiCreated, updated, snapshot);
             if (current == (object)snapshot) {
                break;
             }
          }
       }
    }

    /// <summary>
    /// Raised after a horizontal study finishes. By then the document has been marked changed, and
    /// the study mode is torn down afterwards.
    /// </summary>
    public event HorizontalStudyCreatedEventHandler HorizontalStudyCreated {
       add {
          HorizontalStudyCreatedEventHandler current = this.horizontalStudyCreated;
          while (true) {
             HorizontalStudyCreatedEventHandler snapshot = current;
             HorizontalStudyCreatedEventHandler updated = (HorizontalStudyCreatedEventHandler)Delegate.Combine(snapshot, value);
             current = System.Threading.Interlocked.CompareExchange<HorizontalStudyCreatedEventHandler>(ref this.horizontalStudyCreated, updated, snapshot);
             if (current == (object)snapshot) {
                break;
             }
          }
       }
       remove {
          HorizontalStudyCreatedEventHandler current = this.horizontalStudyCreated;
          while (true) {
             HorizontalStudyCreatedEventHandler snapshot = current;
             HorizontalStudyCreatedEventHandler updated = (HorizontalStudyCreatedEventHandler)Delegate.Remove(snapshot, value);
             current = System.Threading.Interlocked.CompareExchange<HorizontalStudyCreatedEventHandler>(ref this.horizontalStudyCreated, updated, snapshot);
             if (current == (object)snapshot) {
                break;
             }
          }
       }
    }

    /// <summary>
    /// Raised with the finished vertical alignment before object creation is closed and the
    /// vertical study mode ends.
    /// </summary>
    public event VerticalStudyCreatedEventHandler VerticalStudyCreated   {
       add {
          VerticalStudyCreatedEventHandler current = this.verticalStudyCreated;
          while (true) {
             VerticalStudyCreatedEventHandler snapshot = current;
             VerticalStudyCreatedEventHandler updated = (VerticalStudyCreatedEventHandler)Delegate.Combine(snapshot, value);
             current = System.Threading.Interlocked.CompareExchange<VerticalStudyCreatedEventHandler>(ref this.verticalStudyCreated, updated, snapshot);
             if (current == (object)snapshot) {
                break;
             }
          }
       }
       remove {
          VerticalStudyCreatedEventHandler current = this.verticalStudyCreated;
          while (true) {
             VerticalStudyCreatedEventHandler snapshot = current;
             VerticalStudyCreatedEventHandler updated = (VerticalStudyCreatedEventHandler)Delegate.Remove(snapshot, value);
             current = System.Threading.Interlocked.CompareExchange<VerticalStudyCreatedEventHandler>(ref this.verticalStudyCreated, updated, snapshot);
             if (current == (object)snapshot) {
                break;
             }
          }
       }
    }

    /// <summary>
    /// Raised with the list of station names only when the traverse manager reports at least one
    /// station. An empty list just ends the sequence mode.
    /// </summary>
    public event TraverseSequenceEndedEventHandler TraverseSequenceEnded {
       add {
          TraverseSequenceEndedEventHandler current = this.traverseSequenceEnded;
          while (true) {
             TraverseSequenceEndedEventHandler snapshot = current;
             TraverseSequenceEndedEventHandler updated = (TraverseSequenceEndedEventHandler)Delegate.Combine(snapshot, value);
             current = System.Threading.Interlocked.CompareExchange<TraverseSequenceEndedEventHandler>(ref this.traverseSequenceEnded, updated, snapshot);
             if (current == (object)snapshot) {
                break;
             }
          }
       }
       remove {
          TraverseSequenceEndedEventHandler current = this.traverseSequenceEnded;
          while (true) {
             TraverseSequenceEndedEventHandler snapshot = current;
             TraverseSequenceEndedEventHandler updated = (TraverseSequenceEndedEventHandler)Delegate.Remove(snapshot, value);
             current = System.Threading.Interlocked.CompareExchange<TraverseSequenceEndedEventHandler>(ref this.traverseSequenceEnded, updated, snapshot);
             if (current == (object)snapshot) {
                break;
             }
          }
       }
    }

    /// <summary>
    /// Raised when the carriageway combo gets a non-null value, including the programmatic
    /// selection made in the Load handler.
    /// </summary>
    public event CarriagewaySideChangedEventHandler CarriagewaySideChanged   {
       add {
          CarriagewaySideChangedEventHandler current = this.carriagewaySideChanged;
          while (true) {
             CarriagewaySideChangedEventHandler snapshot = current;
             CarriagewaySideChangedEventHandler updated = (CarriagewaySideChangedEventHandler)Delegate.Combine(snapshot, value);
             current = System.Threading.Interlocked.CompareExchange<CarriagewaySideChangedEventHandler>(ref this.carriagewaySideChanged, updated, snapshot);
             if (current == (object)snapshot) {
                break;
             }
          }
       }
       remove {
          CarriagewaySideChangedEventHandler current = this.carriagewaySideChanged;
          while (true) {
             CarriagewaySideChangedEventHandler snapshot = current;
             CarriagewaySideChangedEventHandler updated = (CarriagewaySideChangedEventHandler)Delegate.Remove(snapshot, value);
             current = System.Threading.Interlocked.CompareExchange<CarriagewaySideChangedEventHandler>(ref this.carriagewaySideChanged, updated, snapshot);
             if (current == (object)snapshot) {
                break;
             }
          }
       }
    }

    /// <summary>
    /// Backed by showPointsChanged and raised whenever the show-points check box toggles, carrying
    /// its new checked state.
    /// </summary>
    public event ShowPointsChangedEventHandler ShowPointsSideChanged   {
       add {
          ShowPointsChangedEventHandler current = this.showPointsChanged;
          while (true) {
             ShowPointsChangedEventHandler snapshot = current;
             ShowPointsChangedEventHandler updated = (ShowPointsChangedEventHandler)Delegate.Combine(snapshot, value);
             current = System.Threading.Interlocked.CompareExchange<ShowPointsChangedEventHandler>(ref this.showPointsChanged, updated, snapshot);
             if (current == (object)snapshot) {
                break;
             }
          }
       }
       remove {
          ShowPointsChangedEventHandler current = this.showPointsChanged;
          while (true) {
             ShowPointsChangedEventHandler snapshot = current;
             ShowPointsChangedEventHandler updated = (ShowPointsChangedEventHandler)Delegate.Remove(snapshot, value);
             current = System.Threading.Interlocked.CompareExchange<ShowPointsChangedEventHandler>(ref this.showPointsChanged, updated, snapshot);
             if (current == (object)snapshot) {
                break;
             }
          }
       }
    }

    /// <summary>
    /// Raised with the volume chosen in the volumes combo, which the constructor fills with the
    /// section volumes in profile views.
    /// </summary>
    public event VolumeChangedEventHandler VolumeChanged   {
       add {
          VolumeChangedEventHandler current = this.volumeChanged;
          while (true) {
             VolumeChangedEventHandler snapshot = current;
             VolumeChangedEventHandler updated = (VolumeChangedEventHandler)Delegate.Combine(snapshot, value);
             current = System.Threading.Interlocked.CompareExchange<VolumeChangedEventHandler>(ref this.volumeChanged, updated, snapshot);
             if (current == (object)snapshot) {
                break;
             }
          }
       }
       remove {
          VolumeChangedEventHandler current = this.volumeChanged;
          while (true) {
             VolumeChangedEventHandler snapshot = current;
             VolumeChangedEventHandler updated = (VolumeChangedEventHandler)Delegate.Remove(snapshot, value);
             current = System.Threading.Interlocked.CompareExchange<VolumeChangedEventHandler>(ref this.volumeChanged, updated, snapshot);
             if (current == (object)snapshot) {
                break;
             }
          }
       }
    }

    /// <summary>
    /// Holds the last structure built by GetGraphviewStructure; it is assigned only there.
    /// </summary>
    private CPGraphviewStructure GraphviewStructure { get; set; }

    /// <summary>
    /// Current mouse interaction mode. Change it through MouseOp so that cursor, prompt and region
    /// selection are updated together.
    /// </summary>
    private MouseOperation mouseOp;
    private OperationStatus opStatus;
    /// <summary>
    /// Index into Engines of the engine that receives projection, zoom and fit commands. It starts
    /// at 0 and moves on clicks into a focused engine and on the layout keys.
    /// </summary>
    private int currentEngineIdx;
    public CPDocView DocView { get; set; }
    /// <summary>
    /// Docking panel that hosts this control; it is kept so GetGraphviewStructure can record its
    /// size and state.
    /// </summary>
    private UIPanel panelParent;

    // Managers
    public List<IEngineControl> Engines = new List<IEngineControl>();
    /// <summary>
    /// Only CPEngineType.OpenGL makes CreateEngineControl build an engine.
    /// </summary>
    private CPEngineControl.CPEngineType engineType;

    /// <summary>
    /// Throws while Engines is empty, that is, before the Load handler has created the engines.
    /// </summary>
    public IEngineControl CurrentEngine {
      get { return Engines[currentEngineIdx]; }
    }

    /// <summary>
    /// Passed to SelectionManager.AddRemovePicked on every pick. The constructor turns it on for
    /// road documents.
    /// </summary>
    public bool BlockMode { get; set; }	
    
    /// <summary>
    /// The prompt is just the status-bar text box, so assigning "" clears the visible instruction.
    /// </summary>
    public string Prompt {
      get {
        return textPrompt.Text;
      }
      set {
        textPrompt.Text = value;
      }
    }

    public CPPoint3D PtCenter { get; set; }

    public CPGraphDoc GraphDoc { get; set; }
    /// <summary>
    /// True only for road documents; it is false while no document is assigned.
    /// </summary>
    private bool IsRoadDoc {
      get {
        return GraphDoc != null && GraphDoc is CPGraphDocRoad;
      }
    }

    public double DeltaX { get; set; }

    public double DeltaY { get; set; }

    /// <summary>
    /// The setter does its work once per engine. Before Load creates the engines, it only stores
    /// the value and leaves cursor and prompt untouched.
    /// </summary>
    public MouseOperation MouseOp {
      get {
        return mouseOp;
      }
      set {
        mouseOp = value;        
        for (int i = 0; i < Engines.Count; i++) {
          switch (mouseOp) {
            // Returning to None restores the default cursor, clears the prompt and discards any
            // half-drawn selection rectangle on every engine.
            case MouseOperation.None:
              {
                this.Cursor = CustomCursor.GetCursor(CustomCursors.CursorOperation.Default, GraphDoc.Settings.DrawingSettings.CursorColor);
                Prompt = "";
                Engines[i].RegionSelectionPoint = null;
                break;
              }
            // Region selection and traverse sequencing share the selection cursor and prompt.
            // Every other mode leaves cursor and prompt as they were, so the methods that start
            // those modes set the prompt themselves afterwards.
            case MouseOperation.SelectRegion:
            case MouseOperation.TraverseSequence:
              {
                this.Cursor = CustomCursor.GetCursor(CustomCursors.CursorOperation.Selection, GraphDoc.Settings.DrawingSettings.CursorColor);
                Prompt = "Select a new region";
                break;
              }
          }          
        }        
      }
    }

    /// <summary>
    /// Written by managers during multi-step operations. engine_MouseUp reads it to decide when a
    /// rotation has finished.
    /// </summary>
    public OperationStatus OpStatus {
      get {
        return opStatus;
      }
      set {
        opStatus = value;
      }
    }

    public CPCursor CustomCursor { get; set; }

    /// <summary>
    /// Reads only the first engine, so the value reflects the main view.
    /// </summary>
    public bool LimitBoxOn {
      get {
        return Engines[0].LimitBoxOn;
      }
    }

    /// <summary>
    /// Stored in the snap manager. engine_SnapSelection skips snap calculation when this is
    /// SnapType.None.
    /// </summary>
    public SysaNix.SnapType CurrentSnapType {
      get {
        return SnapManager.SnapType;
      }
      set {
        SnapManager.SnapType = value;
      }
    }

    public CPObjectFilter EngineFilter { get; set; }

    public CPPointOfView PointOfView { get; set; }

    /// <summary>
    /// Shortcut to the document settings; it requires GraphDoc to be set.
    /// </summary>
    private CPSettings Settings {
      get {
        return GraphDoc.Settings;
      }
    }

    /// <summary>
    /// 0 for plan filters and 1 for every other view. It indexes the saved GraphViews in
    /// ActiveEngines and selects the OpenGL configuration in CreateEngineControl.
    /// </summary>
    private int GraphViewType {
      get {
        if (EngineFilter.IsPlan) {
          return 0;
        } else {
          return 1;
        }
      }
    }

    /// <summary>
    /// Write-only. It applies the colour to every engine, active or not, and does nothing when the
    /// list is absent.
    /// </summary>
    public Color BackgroundColor {
      set {
        if (Engines != null) {
          for (int i = 0; i < Engines.Count; i++) {
            Engines[i].BackgroundColor = value;
          }          
        }
      }
    }

    /// <summary>
    /// Blip under the pointer or the one last clicked. Null means the pointer is over no blip,
    /// which SetCursorStatus treats as a request to restore the default cursor.
    /// </summary>
    public CPBlip SelectedBlip { get; set; }

    public bool ReadOnly { get; set; }

    private CPMenuManager MenuManager { get; set; }
    private CPTraverseManager TraverseManager { get; set; }    
    public CPSelectionManager SelectionManager { get; set; }
    public CPSnapManager SnapManager { get; set; }
    public CPObjectManager ObjectManager { get; set; }
    private CPHorizontalStudyManager HorizontalStudyManager { get; set; }
    private CPVerticalStudyManager VerticalStudyManager { get; set; }

    /// <summary>
    /// Runs the designer setup; the public constructor calls this one first.
    /// </summary>
    protected CPGraphView() {
      InitializeComponent();
      this.ReadOnly = true;
    }

    /// <summary>
    /// Creates the managers but not the engines, which are built in the Load handler, so nothing in
    /// this constructor may touch Engines.
    /// </summary>
    public CPGraphView(CPEngineType engineType, CPGraphDoc doc, CPObjectFilter filter, UIPanel parent, CPDocView docView, CPPointOfView viewPoint = CPPointOfView.Top)
      : this() {
      this.engineType = engineType;
      this.GraphDoc = doc;      
      this.panelParent = parent;

      /////// Managers //////////////////////
      MenuManager = new CPMenuManager(this, graphviewContextMenu);
      // A context menu request from the menu manager pops up the graph view menu at the given
      // position.
      MenuManager.ContextMenuRequested += new ContextMenuRequestedEventHandler(MenuManager_ContextMenuRequested);
      SelectionManager = new CPSelectionManager(this);
      SnapManager = new CPSnapManager(this);
      ObjectManager = new CPObjectManager(this);
      ObjectManager.ObjectChanged += new ObjectChangedEventHandler(ObjectManager_ObjectChanged);
      ObjectManager.ObjectMoved += new ObjectMovedEventHandler(ObjectManager_ObjectMoved);
      ObjectManager.ObjectRemoved += new ObjectRemovedEventHandler(ObjectManager_ObjectRemoved);
      ObjectManager.ObjectSelected += new ObjectSelectedEventHandler(ObjectManager_ObjectSelected);
      // Traverse and study managers exist only while their operation runs, and every input handler
      // checks them for null.
      TraverseManager = null;
      HorizontalStudyManager = null;
      VerticalStudyManager = null;

      this.EngineFilter = filter;
      this.PointOfView = viewPoint;
      this.DocView = docView;
      this.CustomCursor = new CPCursor();
      SelectedBlip = null;

      // Road documents select whole blocks by default.
      if (GraphDoc is CPGraphDocRoad) {
        BlockMode = true;
      }

      // The filter type decides which extra toolbar commands this view gets. The vertical branch
      // casts GraphDoc to CPGraphDocRoad, so a vertical alignment filter requires a road document.
      if (EngineFilter.ObjectTypeFilter == ObjectTypeFilter.VerticalAlignment) {  //vertical study        
        commandManager.CommandBars["toolBar"].Commands.AddSeparator();
        commandManager.CommandBars["toolBar"].Commands.Add(commandVStudyStart);

        // Dual carriageway roads get a side selector whose item values are CarriagewaySide
        // members, which comboCarriagewaySide_SelectedValueChanged casts back.
        if (((CPGraphDocRoad)GraphDoc).HAlignment.DualCarriageway) {
          comboCarriagewaySide.Visible = true;
          comboCarriagewaySide.Items.Add(GraphViewStrings.LeftSide, TortaTix.CarriagewaySide.Left);
          comboCarriagewaySide.Items.Add(GraphViewStrings.RightSide, TortaTix.CarriagewaySide.Right);
          commandManager.CommandBars["toolBar"].Commands.AddSeparator();
          commandManager.CommandBars["toolBar"].Commands.Add(comboSide);
        }
      } else if (EngineFilter.ObjectTypeFilter == ObjectTypeFilter.HorizontalAlignment) {  //horizontal alignment
        commandManager.CommandBars["toolBar"].Commands.AddSeparator();
        // PHI creation and horizontal study share this toolbar, and each one disables the other's
        // button while it runs.
        commandManager.CommandBars["toolBar"].Commands.Add(commandCreatePIH);        
        commandManager.CommandBars["toolBar"].Commands.Add(commandHStudyStart);
       } else if (EngineFilter.ObjectTypeFilter == ObjectTypeFilter.Traverse) {  //traverse
         commandManager.CommandBars["toolBar"].Commands.AddSeparator();
         commandManager.CommandBars["toolBar"].Commands.Add(commandTraverseSequence);
       } else if (EngineFilter.ObjectTypeFilter == ObjectTypeFilter.Profile) {  //SectionProfile
         checkShowPoints.Visible = true;
         commandManager.CommandBars["toolBar"].Commands.AddSeparator();
         commandManager.CommandBars["toolBar"].Commands.Add(commandShowPoints);

         CPSections section = (CPSections)EngineFilter.MainObject;
         if (section.Volumes.Count > 0) {
           comboVolumes.Visible = true;
           commandManager.CommandBars["toolBar"].Commands.Add(commandVolumesCombo);
           Janus.Windows.EditControls.UIComboBoxItem item;
           foreach (CPVolumes vol in section.Volumes) {
             item = new Janus.Windows.EditControls.UIComboBoxItem(vol.Name, vol);
             comboVolumes.Items.Add(item);
           }
         }
       }
      // Views start read-only, which makes SetCursorStatus ignore blips. The owner must clear
      // ReadOnly to get hover cursors.
      this.ReadOnly = true;
    }

    private void MenuManager_ContextMenuRequested(object sender, Point position) {
      graphviewContextMenu.Show(this, position);
    }

    /// <summary>
    /// Creates the engines, restores the saved panel layout, applies the settings and hooks
    /// rendering into the application idle handler.
    /// </summary>
    private void CPGraphView_Load(object sender, EventArgs e) {
      this.Dock = DockStyle.Fill;

      if (!DesignMode) {        
        // Creation order fixes the indices: Engines[0] is panelView1, [1] is panelView2, [2] is
        // panelView3 and [3] is panelView4. ActiveEngines, ShowEngineControls and
        // GetGraphviewStructure rely on this order. In design mode no engines are created.
        CreateEngineControl(this.panelView1);
        CreateEngineControl(this.panelView2);
        CreateEngineControl(this.panelView3);
        CreateEngineControl(this.panelView4);        

        // Applied without a refresh, because nothing has been loaded into the engines yet.
        SetOptions(GraphDoc.Settings, false);
      }

      // Resets the world point to infinity and reapplies the current mode now that engines exist,
      // so that cursor and prompt take effect.
      InitScreenCoordinates(MouseOp);
      ActiveEngines();
      // From here on, each idle tick renders the active engines. RemoveIdleEvent undoes this
      // subscription.
      AppCfg.Instance.MSIdleHandler.Idle += new CPAppConfig.IdleEventHandler.IdleEvent(ProjectControl_Idle);
      this.Cursor = CustomCursor.GetCursor(CustomCursors.CursorOperation.Default, GraphDoc.Settings.DrawingSettings.CursorColor);
      Prompt = "";
      FormatScaleButton();

      // The combo was filled in the constructor. Selecting the stakeout's stored side here also
      // raises CarriagewaySideChanged to any subscriber.
      if (EngineFilter.ObjectTypeFilter == ObjectTypeFilter.VerticalAlignment) {  //vertical study
        if (((CPGraphDocRoad)GraphDoc).HAlignment.DualCarriageway) {
          CPStakeout stk = (CPStakeout)EngineFilter.MainObject;
          comboCarriagewaySide.SelectedValue = stk.ViewCarriagewaySide;
        }
      }
    }

    /// <summary>
    /// Writes the current scale into the scale command's text with zero decimals. For example,
    /// profile scales of 500 and 50 give "H 1:500- V 1: 50", and a plan scale of 1000 gives
    /// "1:1000".
    /// </summary>
    private void FormatScaleButton() {
      if (!EngineFilter.IsPlan) {
        if (EngineFilter.ObjectTypeFilter == ObjectTypeFilter.VerticalAlignment || EngineFilter.ObjectTypeFilter == ObjectTypeFilter.VerticalAlignment) {
          commandScale.Text = "H 1:" + CPFormatter.FormatValue(GraphDoc.CurrentScaleProfileX, 0) + "- V 1: " + CPFormatter.FormatValue(GraphDoc.CurrentScaleProfileY, 0);
        } else {
          // Non-plan views that are not vertical alignments, such as profiles, show the section
          // scales.
          commandScale.Text = "H 1:" + CPFormatter.FormatValue(GraphDoc.CurrentScaleSectionsX, 0) + "- V 1: " + CPFormatter.FormatValue(GraphDoc.CurrentScaleSectionsY, 0);
        }
      } else {
        commandScale.Text = "1:" + CPFormatter.FormatValue(GraphDoc.CurrentScale, 0);
      }
    }

    /// <summary>
    /// Idle callback. It marks the view loaded on the first tick and then redraws every active
    /// engine; inactive engines are not rendered.
    /// </summary>
    private void ProjectControl_Idle() {
      if (!Loaded) {
        Loaded = true;
      }
      for (int i = 0; i < Engines.Count; i++) {
        if (Engines[i].Active) {
          Engines[i].Render();
        }
      }
    }


    /// <summary>
    /// Does the same rendering as ProjectControl_Idle, but in the shape of a standard EventHandler.
    /// </summary>
    private void Application_Idle(object sender, EventArgs e) {
      if (!Loaded) {
        Loaded = true;
      }

      for (int i = 0; i < Engines.Count; i++) {
        if (Engines[i].Active) {
          Engines[i].Render();
        }
      }
    }

    /// <summary>
    /// Restores the split layout saved in the document for this filter, rescaling the saved pixel
    /// sizes to the current control size. It then activates the engines whose panels are open.
    /// </summary>
    private void ActiveEngines() {
      CPDocViewStructure docViewStructure = GraphDoc.GetDocViewStructure(this.EngineFilter.ObjectTypeFilter);
      if (docViewStructure != null && this.EngineFilter.AllowMultipleViews) {
        // In the saved structure, ViewSides[1] is the right column, and Views[2] and Views[3] are
        // the panels of View3 and View4.
        this.panelRight.Closed = docViewStructure.GraphViews[this.GraphViewType].ViewSides[1].Closed;
        double widthPercentage = 0;
        if (docViewStructure.GraphViews[this.GraphViewType].Size.Width > 0) {
          // Scales the saved right-column width by the ratio of the current size to the saved
          // size. For example, a control width of 1000, a saved right width of 300 and a saved
          // client width of 1200 give 250. The left column then gets 750 and the right column 250.
          widthPercentage = (this.Size.Width * docViewStructure.GraphViews[this.GraphViewType].ViewSides[1].Size.Width) / docViewStructure.GraphViews[this.GraphViewType].ClientSize.Width;
        }

        this.panelLeft.Width = this.Size.Width - (int)widthPercentage;
        this.panelLeft.Height = this.Size.Height;
        this.panelView3.Closed = docViewStructure.GraphViews[this.GraphViewType].Views[2].Closed;
        double heightPercentage = 0;
        if (docViewStructure.GraphViews[this.GraphViewType].ViewSides[0].Size.Height > 0) {
          // Applies the same scaling to the lower-left panel height. For example, a left client
          // height of 400, a saved View3 height of 100 and a saved left client height of 500 give
          // 80, leaving 320 for panelView1.
          heightPercentage = (this.panelLeft.ClientSize.Height * docViewStructure.GraphViews[this.GraphViewType].Views[2].Size.Height) / docViewStructure.GraphViews[this.GraphViewType].ViewSides[0].ClientSize.Height;
        }
        this.panelView1.Height = this.panelLeft.ClientSize.Height - (int)heightPercentage;
        this.panelRight.Width = (int)widthPercentage;
        this.panelRight.Height = this.Size.Height;
        this.panelView4.Closed = docViewStructure.GraphViews[this.GraphViewType].Views[3].Closed;
        heightPercentage = 0;
        if (docViewStructure.GraphViews[this.GraphViewType].ViewSides[1].Size.Height > 0) {
          heightPercentage = (this.panelLeft.ClientSize.Height * docViewStructure.GraphViews[this.GraphViewType].Views[3].Size.Height) / docViewStructure.GraphViews[this.GraphViewType].ViewSides[1].ClientSize.Height;
        }
        this.panelView2.Height = this.panelRight.ClientSize.Height - (int)heightPercentage;

        // The main engine is always active. Each other engine is active only when both its panel
        // and its column are open.
        Engines[0].Active = true;
        Engines[2].Active = !panelView3.Closed && !panelLeft.Closed;
        Engines[1].Active = !panelView2.Closed && !panelRight.Closed;
        Engines[3].Active = !panelView4.Closed && !panelRight.Closed;
      } else {
        // Without a saved layout or multiple views, the first engine is left as it is and the
        // others stop rendering.
        Engines[1].Active = false;
        Engines[2].Active = false;
        Engines[3].Active = false;
      }
    }

    /// <summary>
    /// Marks all four engines as being destroyed and stops idle rendering. A new delegate for the
    /// same method and target compares equal, so this unsubscribe removes the one added in Load.
    /// </summary>
    public void RemoveIdleEvent() {
      Engines[0].Destroying = true;
      Engines[1].Destroying = true;
      Engines[2].Destroying = true;
      Engines[3].Destroying = true;
      AppCfg.Instance.MSIdleHandler.Idle -= new CPAppConfig.IdleEventHandler.IdleEvent(ProjectControl_Idle);
    }

    /// <summary>
    /// Captures panel sizes, open states and each engine's OpenGL configuration. It casts every
    /// engine to CPOpenGLControl and needs all four engines.
    /// </summary>
    public CPGraphviewStructure GetGraphviewStructure() {
      CPPanelStructure panelStructure = new CPPanelStructure(this.panelParent);
      panelStructure.ClientSize = new Size(this.Size.Width, this.Size.Height);
      this.GraphviewStructure = new CPGraphviewStructure(panelStructure, this.panelLeft, this.panelRight, this.panelView1,
          this.panelView2, this.panelView3, this.panelView4, (((CPOpenGLControl)this.Engines[0])).OpenGlConfig, ((CPOpenGLControl)this.Engines[1]).OpenGlConfig, ((CPOpenGLControl)this.Engines[2]).OpenGlConfig,
          ((CPOpenGLControl)this.Engines[3]).OpenGlConfig);
      return this.GraphviewStructure;
    }

    /// <summary>
    /// Recomputes extents and fits only the first engine whose filter belongs to the given owner.
    /// Plan views measure relative to the document translation point; other views measure from the
    /// origin.
    /// </summary>
    public void EngineMaxMin(Guid ownerGuid) {
      foreach (IEngineControl engine in Engines) {
        if (engine.Filter.OwnerGuid == ownerGuid) {
          CPPoint3D point = engine.Filter.IsPlan ? this.GraphDoc.PtTranslation : new CPPoint3D(0, 0, 0);
          engine.MaxMin(point, true);
          engine.FitToScreen();
          break;
        }
      }
    }

    public void ShowStatusBars() {
      XNPanel.Visible = true;
      YEPanel.Visible = true;
      ZEPanel.Visible = true;
      textPrompt.Visible = true;
    }

    /// <summary>
    /// Infinite coordinates mark that no pointer position is known yet. The MouseOp assignment
    /// reapplies cursor and prompt for the given mode.
    /// </summary>
    private void InitScreenCoordinates(MouseOperation op) {
      WorldPt = new CPPoint3D(Double.PositiveInfinity, Double.PositiveInfinity);
      this.MouseOp = op;
    }

    /// <summary>
    /// Switches between one and four visible views. With simetrico, the columns are first split in
    /// half and each panel gets half its column height. A count outside 1 to 4 applies only that
    /// resize.
    /// </summary>
    private void ShowEngineControls(int nViews, bool simetrico = false) {
      Size tSize;
      if (simetrico) {
        tSize = panelLeft.Parent.Size;
        panelRight.Width = tSize.Width / 2;
        panelRight.Left = tSize.Width / 2;
        tSize = panelView1.Parent.Size;
        panelView1.Height = tSize.Height / 2;
        panelView3.Height = tSize.Height / 2;
        tSize = panelView2.Parent.Size;
        panelView2.Height = tSize.Height / 2;
        panelView4.Height = tSize.Height / 2;
      }
      switch (nViews) {
        // One view: only panelView1 stays open, and every engine except the first stops rendering.
        case 1:
          panelLeft.Closed = false;
          panelView1.Closed = false;
          panelView3.Closed = true;          
          panelRight.Closed = true;
          Engines[1].Active = false;
          Engines[2].Active = false;
          Engines[3].Active = false;
          break;
        // Two views: opens the right column with panelView2 only and closes both lower panels, so
        // engine 1 renders beside the main one.
        case 2:
          panelRight.Closed = false;
          panelView2.Closed = false;
          panelView3.Closed = true;          
          panelView4.Closed = true;
          Engines[1].Active = true;
          Engines[2].Active = false;
          Engines[3].Active = false;
          break;
        // Three views: the left column keeps panelView1 only, and the right column shows
        // panelView2 and panelView4, which match engines 1 and 3.
        case 3:
          panelRight.Closed = false;
          panelView2.Closed = false;
          panelView4.Closed = false;
          panelView3.Closed = true;
          Engines[1].Active = true;
          Engines[2].Active = false;
          Engines[3].Active = true;
          break;
        // Four views: all panels are open and all engines render.
        case 4:
          panelRight.Closed = false;
          panelView2.Closed = false;
          panelView4.Closed = false;
          panelView3.Closed = false;
          Engines[1].Active = true;
          Engines[2].Active = true;
          Engines[3].Active = true;
          break;
        default:
          break;
      }
    }

    /// <summary>
    /// Builds one OpenGL engine for a panel, adds it to Engines and wires all of its callbacks to
    /// this control. For any other engine type it returns null and adds nothing, leaving Engines
    /// shorter.
    /// </summary>
    private CPOpenGLControl CreateEngineControl(UIPanel ownerPanel) {

      if (engineType == CPEngineType.OpenGL) {
        CPOpenGLControl shareContexts = null;
        // Engines after the first share the first engine's rendering contexts.
        if (Engines.Count > 0) {
          shareContexts = (CPOpenGLControl)Engines[0];
        }
        CPOpenGLConfig configuration = null;
        // Engines.Count before the add equals the index this engine will get, so slots 0 to 3 each
        // load their own saved configuration.
        configuration = this.GraphDoc.OpenGlConfig(this.GraphViewType, this.Engines.Count, this.EngineFilter.ObjectTypeFilter);
        CPOpenGLControl engine = new CPOpenGLControl(configuration, GraphDoc.Settings.DrawingSettings.BlipColor, GraphDoc.Settings.DrawingSettings.ViewBackColor,
          GraphDoc.Settings.DrawingSettings.ViewSelColor, GraphDoc.Settings.AxisNotation == AxisNotation.XYZ, shareContexts, true);

        string povStr = "";
        string projectionTypeStr = "";
        SetCaption(configuration.PointOfView, ref povStr, configuration.ProjectionType, ref projectionTypeStr);

        // Multi-view captions number the engines from one. For example, the third call yields
        // String1 followed by " 3: ", the projection and the viewpoint.
        if (EngineFilter.AllowMultipleViews) {
          ownerPanel.Text = GraphViewStrings.String1 + " " + (Engines.Count + 1).ToString() + ": " + projectionTypeStr + ", " + povStr;
        } else if (EngineFilter.IsPlan) {
          ownerPanel.Text = projectionTypeStr + ", " + povStr;
        } else {
          ownerPanel.Text = GraphViewStrings.String2;
        }
        // The engine is placed in the panel before Engines.Add and docks to fill the panel's inner
        // container.
        ownerPanel.InnerContainer.Controls.Add(engine);
        this.Engines.Add(engine);        
        engine.Location = new Point(0, 0);
        engine.Dock = DockStyle.Fill;
        engine.Filter = EngineFilter;
        engine.OwnerPanel = ownerPanel;
        // Every engine feeds the same handlers, and those handlers mostly act on CurrentEngine
        // rather than on the sender.
        engine.ProjectionViewChanged += new ProjectionViewChangedEvent(engine_PointOfViewChanged);
        engine.LoadDrawables += new LoadDrawables(engine_LoadDrawables);
        engine.LoadObjectDrawables += new LoadObjectDrawables(engine_LoadObjectDrawables);
        engine.SnapSelection += new SnapSelection(engine_SnapSelection);
        engine.MouseOverBlip += new MouseOverBlip(engine_MouseOverBlip);
        engine.BlipClicked += new BlipClicked(engine_BlipClicked);
        engine.ObjectSelected += new ObjectSelected(engine_ObjectSelected);
        engine.MouseMove += new MouseEventHandler(engine_MouseMove);
        engine.MouseClick += new MouseEventHandler(engine_MouseClick);
        engine.MouseDown += new MouseEventHandler(engine_MouseDown);
        engine.MouseUp += new MouseEventHandler(engine_MouseUp);
        engine.KeyUp += new KeyEventHandler(engine_KeyUp);
        engine.KeyDown += new KeyEventHandler(engine_KeyDown);        
        engine.BackColor = configuration.BackColor;

        // The blip colour is reapplied from the settings, and the blip size is fixed at 10.
        engine.BlipColor = Settings.DrawingSettings.BlipColor;
        engine.BlipSize = 10;

        return engine;
      }      
      return null;
    }

    /// <summary>
    /// Clicking a blip records it and refreshes the cursor hint, just as hovering does.
    /// </summary>
    private void engine_BlipClicked(object sender, MouseOverBlipEvenArgs e) {
      SelectedBlip = e.Blip;      
      SetCursorStatus();
    }

    private void engine_MouseOverBlip(object sender, MouseOverBlipEvenArgs e) {
      SelectedBlip = e.Blip;
      SetCursorStatus();
    }

    /// <summary>
    /// Chooses the cursor and prompt from the blip under the pointer and the modifier keys. The
    /// order of priority is: no blip restores the default; Ctrl on a start or end point offers
    /// vertex move; Shift offers copy; no modifier on a movable object offers move. Read-only views
    /// and COGO modes are left alone.
    /// </summary>
    private void SetCursorStatus() {
      if (ReadOnly || IsCogoOperation) {
        return;
      }
      // Resets only when the cursor operation is not already Default, so hovering empty space does
      // not reload the cursor on each event.
      if (SelectedBlip == null && CustomCursor.Operation != CursorOperation.Default) {
        this.Cursor = CustomCursor.GetCursor(CustomCursors.CursorOperation.Default, GraphDoc.Settings.DrawingSettings.CursorColor);
        Prompt = "";
      } else if (SelectedBlip != null && this.MouseOp == MouseOperation.None) {
        if (GraphDoc.AllowMove) {
          if (SelectedBlip.BlipType == CPBlipType.StartPoint || SelectedBlip.BlipType == CPBlipType.EndPoint) {
            // Each rule is skipped when CustomCursor.Operation already equals its target. The
            // early returns keep a later rule from overriding an earlier one.
            if (CPKeyboard.IsCtrlPressed() && CustomCursor.Operation != CursorOperation.MoveVertex) {
              this.Cursor = CustomCursor.GetCursor(CustomCursors.CursorOperation.MoveVertex, GraphDoc.Settings.DrawingSettings.CursorColor);
              Prompt = GraphViewStrings.String3;
              return;
            }
          }
        }
        if (GraphDoc.AllowCopy) {
          if (CPKeyboard.IsShiftPressed() && CustomCursor.Operation != CursorOperation.Copy) {
            this.Cursor = CustomCursor.GetCursor(CustomCursors.CursorOperation.Copy, GraphDoc.Settings.DrawingSettings.CursorColor);
            Prompt = GraphViewStrings.String4;
            return;
          }
        }
        if (GraphDoc.AllowMove) {
          if (!CPKeyboard.IsCtrlPressed() && !CPKeyboard.IsShiftPressed() && SelectedBlip.GraphicObject.CanMove && CustomCursor.Operation != CursorOperation.MoveObject) {
            this.Cursor = CustomCursor.GetCursor(CustomCursors.CursorOperation.MoveObject, GraphDoc.Settings.DrawingSettings.CursorColor);
            Prompt = GraphViewStrings.String5;
            return;
          }
        }
      }
    }

    /// <summary>
    /// Rebuilds the panel caption after an engine changes projection or viewpoint, prefixing the
    /// panel Tag, such as "View1". Non-plan views show the filter type instead of the viewpoint.
    /// </summary>
    private void engine_PointOfViewChanged(object sender, EventArgs eventArgs) {
      IEngineControl openGLControl = sender as IEngineControl;
      UIPanel panel = openGLControl.OwnerPanel as UIPanel;
      string povStr = "";
      string projectionTypeStr = "";
      SetCaption(openGLControl.PointOfView, ref povStr, openGLControl.ProjectionType, ref projectionTypeStr);
      if (EngineFilter.IsPlan) {
        panel.Text = System.Convert.ToString(panel.Tag) + ": " + projectionTypeStr + ", " + povStr;
      } else {
        panel.Text = System.Convert.ToString(panel.Tag) + ": " + Convert.ToString(EngineFilter.ObjectTypeFilter);
      }
    }

    /// <summary>
    /// Supplies the drawables for one object: the object rebuilds its collection for this view's
    /// filter, and the engine receives that collection. A null object leaves the event arguments
    /// untouched.
    /// </summary>
    private void engine_LoadObjectDrawables(object o, CPLoadObjectDrawablesEventArgs e) {
      if (e.GraphicObject == null) {
        return;
      } 

      CPGraphObject obj = e.GraphicObject as CPGraphObject;
      obj.PopulateDrawableCollection(this.EngineFilter, false);
      e.Drawables = obj.DrawableCollection;
    }

    /// <summary>
    /// Symbols are sent to the active engines first, and then the drawables for the requested
    /// filter are returned.
    /// </summary>
    private void engine_LoadDrawables(object o, CPLoadDrawablesEventArgs e) {
      SendSymbolsToEngine();

      e.Drawables = GraphDoc.GetDrawableCollection(e.ObjectFilter, false);
    }

    /// <summary>
    /// Snap points are computed only while a creation tool, a COGO operation, a move, a copy or a
    /// study is running and a snap type is chosen. In every other case the snap point is the raw
    /// cursor.
    /// </summary>
    private void engine_SnapSelection(object o, ObjectSelectedEventArgs e) {      
      if (ObjectManager.ObjectCreation != null || IsCogoOperation || MouseOp == MouseOperation.MoveObject || MouseOp == MouseOperation.CopyObject
        || MouseOp == MouseOperation.VerticalAlignmentStudy || MouseOp == MouseOperation.HorizontalAlignmentStudy) {
        if (CurrentSnapType != SysaNix.SnapType.None) {
          SnapManager.CalculateSnapPoint(e.SelectedObjects, e.Cursor, e.LastPickedPoint);
          return;
        }
      }
      SnapManager.SnapPoint = e.Cursor;
    }

    /// <summary>
    /// Turns an engine pick into a selection change, unless a running operation consumes picks
    /// itself.
    /// </summary>
    private void engine_ObjectSelected(object o, ObjectSelectedEventArgs e) {
      // && binds tighter than ||, so the first clause reads "a creation tool other than Ramp is
      // active". A Ramp creation therefore still lets picks through to selection.
      if (ObjectManager.ObjectCreation != null && ObjectManager.ObjectCreation.ToolSelected != Bentley.topoGRAPH.EngineViewer.ObjectCreation.ToolSelected.Ramp || this.MouseOp == MouseOperation.MoveObject
        || MouseOp == MouseOperation.CopyObject || MouseOp == MouseOperation.CreatePHI || this.MouseOp == MouseOperation.HorizontalAlignmentStudy || MouseOp == MouseOperation.VerticalAlignmentStudy) {
        return;
      }

      // Field book views ignore plain picks while idle.
      if (EngineFilter.MainObject is CPGraphDocSurveyFieldBook && this.MouseOp == MouseOperation.None) {
        return;
      } 

      // Without Shift or Ctrl, a new pick replaces the selection; with either key, AddRemovePicked
      // extends or toggles it.
      if (this.MouseOp == MouseOperation.None || this.IsCogoOperation) {        
        if(!e.ShiftPressed && !e.CtrlPressed) {
          //Unselect all objects 
          SelectionManager.UnselectAllObjects();
        }
      }

      // Traverse and radial shot views select a single object in their own way. Other views pass
      // all picks to the selection manager, and only when something was picked.
      if(EngineFilter.MainObject is CPSurveyTraverse) {
        SelectTraverseObject(o, e);
      } else if(EngineFilter.MainObject is CPSurveyRadialShots) {
        SelectRadialShotObject(o, e);
      } else if (e.SelectedObjects.Count > 0) {
        SelectionManager.AddRemovePicked(e.SelectedObjects, this.BlockMode, e.ShiftPressed, e.CtrlPressed, this.EngineFilter);

        //Raise Object Selected ======================================================
        if (objectSelected != null) { objectSelected(SelectionManager.SelectedObjects); }
      }      
    }

    /// <summary>
    /// Shows grip blips for one object on the current engine. Blips with an infinite Z are drawn at
    /// Z = 0.
    /// </summary>
    private void AddBlips(CPGraphObject gObj, CPObjectFilter filter) {
      List<CPBlip> blips = gObj.GetBlips(filter);
      foreach (CPBlip blip in blips) {
        if (blip.Z == Double.PositiveInfinity) {
          blip.Z = 0;
        }
      }
      CurrentEngine.AddBlip(blips);
    }

    /// <summary>
    /// Keeps only the first picked object that is either a line or a point referencing a traverse
    /// point; all other picked objects are ignored.
    /// </summary>
    private void SelectTraverseObject(object o, ObjectSelectedEventArgs e) {
      CPGraphObjCollection selectedObjs = new CPGraphObjCollection(null, 1);
      CPGraphObject obj;
      foreach (CPSelectedObject selObj in e.SelectedObjects) {
        obj = selObj.GraphicObject as CPGraphObject;
        if (obj != null && (obj.GraphType == GraphType.Point || obj.GraphType == GraphType.Line)) {
          if (obj.GraphType == GraphType.Point) {
            if (obj.Reference != null && obj.Reference is CPSurveyTraversePoint) {              
              selectedObjs.Add(obj);
              break;
            } 
          } else {
            selectedObjs.Add(obj);
            break;
          }                        
        }
      }

      // Blips are added and the event raised only when a subscriber exists, so without one the
      // pick has no visible effect here.
      if (selectedObjs.Count > 0 && this.objectSelected != null) {
        this.AddBlips(selectedObjs[0], ((CPOpenGLControl)o).Filter);        
        this.objectSelected(selectedObjs);
      }           
    }

    /// <summary>
    /// Works like SelectTraverseObject for radial shots: the first picked point with a non-null
    /// reference wins.
    /// </summary>
    private void SelectRadialShotObject(object o, ObjectSelectedEventArgs e) {
      CPGraphObjCollection selectedObjs = new CPGraphObjCollection(null, 1);
      CPGraphObject obj;
      foreach (CPSelectedObject selObj in e.SelectedObjects) {
        obj = selObj.GraphicObject as CPGraphObject;
        if (obj != null && obj.GraphType == GraphType.Point) {
          if (obj.Reference != null && obj.Reference != null) {
            selectedObjs.Add(obj);
            break;
          }          
        }
      }

      if (selectedObjs.Count > 0 && this.objectSelected != null) {
        this.AddBlips(selectedObjs[0], ((CPOpenGLControl)o).Filter);
        this.objectSelected(selectedObjs);
      }
    }

    /// <summary>
    /// Reloads objects into each active engine and recalculates its vectors. With fit set, it also
    /// recomputes extents and zooms to them.
    /// </summary>
    public void RefreshScreen(bool fit = true) {

      for (int i = 0; i < Engines.Count; i++) {
        if (Engines[i].Active) {
          Engines[i].ReloadObjects();          
          try {
            Engines[i].CalculateVectors();
          } catch (Exception) {
            // A failure in CalculateVectors stops the whole loop, so the engines after the failing
            // one are not refreshed either.
            break;
          }

          // Non-plan views reset the engine scale factors to 1 on each refresh.
          if (!EngineFilter.IsPlan) {
            Engines[i].ScaleFactorX = 1;
            Engines[i].ScaleFactorY = 1;
          }

          if (fit) {
            // Plan extents are taken relative to the document translation point; other views use
            // the origin.
            CPPoint3D point = Engines[i].Filter.IsPlan ? this.GraphDoc.PtTranslation : new CPPoint3D(0, 0, 0);
            Engines[i].MaxMin(point);
            Engines[i].FitToScreen();
          }
        }
      }
    }

    /// <summary>
    /// Pushes the drawing settings to every engine, active or not, and resets cursor and prompt.
    /// The optional refresh reloads without fitting to the screen.
    /// </summary>
    public void SetOptions(CPSettings settings, bool refresh = true) {

      for (int i = 0; i < Engines.Count; i++) {
        Engines[i].BlipColor = settings.DrawingSettings.BlipColor;
        Engines[i].BackgroundColor = settings.DrawingSettings.ViewBackColor;
        Engines[i].SelectionColor = settings.DrawingSettings.ViewSelColor;
        Engines[i].ShowArcBall = settings.DrawingSettings.ShowArcBall;
        Engines[i].ShowAxes = settings.DrawingSettings.ShowAxes;
        Engines[i].IsXYZ = settings.AxisNotation == AxisNotation.XYZ;
      }
      this.Cursor = CustomCursor.GetCursor(CustomCursors.CursorOperation.Default, GraphDoc.Settings.DrawingSettings.CursorColor);
      Prompt = "";

      if (refresh) {
        this.RefreshScreen(false);
      }
    }

    /// <summary>
    /// Fits only the current engine, using the same reference-point rule as RefreshScreen.
    /// </summary>
    private void FitToScreen() {
      CPPoint3D point = this.CurrentEngine.Filter.IsPlan ? this.GraphDoc.PtTranslation : new CPPoint3D(0, 0, 0);
      this.CurrentEngine.MaxMin(point, true);
      CurrentEngine.FitToScreen();
    }

    /// <summary>
    /// Pre-computes each symbol's vectors at the current document scale with the default pattern
    /// and inserts them into every active engine. Fresh lists for each symbol keep symbols from
    /// sharing geometry.
    /// </summary>
    private void SendSymbolsToEngine() {
      List<CPSymbol> symbols = GraphDoc.SymbolCollection.GetSymbolList();
      List<List<CPPoint3D>> polylines, areas;
      foreach (CPSymbol symbol in symbols) {
        polylines = new List<List<CPPoint3D>>();
        areas = new List<List<CPPoint3D>>();
        symbol.GetGraphSymbol().PreCalculateSymbolVectors(GraphDoc.CurrentScale, polylines, areas, GraphDoc.PatternCollection.GetDefaultPattern());
        for (int i = 0; i < Engines.Count; i++) {
          if (Engines[i].Active) {
            Engines[i].InsertSymbol(symbol.Name, polylines, areas);
          }
        }
      }
    }

    /// <summary>
    /// Writes the pointer's world position into the three status boxes.
    /// </summary>
    private void UpdatePainel() {
      if (EngineFilter.IsPlan) {
        // With XYZ notation the boxes show X, Y and Z. Otherwise the first box shows Y and the
        // second shows X under the String6 and String7 labels. Planar values use the coordinate
        // precision and Z uses the elevation precision.
        if (Settings.AxisNotation == AxisNotation.XYZ) {
          this.XNPanel.Text = "X: " + CPFormatter.FormatValue(WorldPt.X, GraphDoc.Settings.CoordinatePrecision);
          this.YEPanel.Text = "Y: " + CPFormatter.FormatValue(WorldPt.Y, GraphDoc.Settings.CoordinatePrecision);
          this.ZEPanel.Text = "Z: " + CPFormatter.FormatValue(WorldPt.Z, GraphDoc.Settings.ElevationPrecision);
        } else {
          this.XNPanel.Text = GraphViewStrings.String6 + ": " + CPFormatter.FormatValue(WorldPt.Y, GraphDoc.Settings.CoordinatePrecision);
          this.YEPanel.Text = GraphViewStrings.String7 + ": " + CPFormatter.FormatValue(WorldPt.X, GraphDoc.Settings.CoordinatePrecision);
          this.ZEPanel.Text = GraphViewStrings.String8 + ": " + CPFormatter.FormatValue(WorldPt.Z, GraphDoc.Settings.ElevationPrecision);
        }
      } else {
        // Non-plan views show horizontal distance and elevation after converting the point back to
        // displayed coordinates, and the third box is emptied.
        CPPoint3D distortedPt = DistortWorldCoordinates(WorldPt);

        this.XNPanel.Text = GraphViewStrings.String9 + ": " + CPFormatter.FormatValue(distortedPt.X, GraphDoc.Settings.LinearPrecision);
        if (Settings.AxisNotation == AxisNotation.XYZ) {
          this.YEPanel.Text = "Z: " + CPFormatter.FormatValue(distortedPt.Y, GraphDoc.Settings.ElevationPrecision);
        } else {
          this.YEPanel.Text = GraphViewStrings.String8 + ": " + CPFormatter.FormatValue(distortedPt.Y, GraphDoc.Settings.ElevationPrecision);
        }
        this.ZEPanel.Text = "";
      }
    }

    /// <summary>
    /// Maps a world point back to the values read on the view's graduation. Vertical alignment
    /// views return an unchanged copy. Plan and other views use the local factor 1 and origin 0, so
    /// they return X and Y unchanged.
    /// </summary>
    public CPPoint3D DistortWorldCoordinates(CPPoint3D screenWorldPt) {
      double originalZ = 0;
      double distortionFactor = 1;

      if (EngineFilter.ObjectTypeFilter == ObjectTypeFilter.VerticalAlignment) {
        return new CPPoint3D(screenWorldPt);
      } else if (EngineFilter.ObjectTypeFilter == ObjectTypeFilter.VerticalAlignment) {
        return new CPPoint3D(screenWorldPt);
      } else if (EngineFilter.ObjectTypeFilter == ObjectTypeFilter.Profile) {
        // Example: factor 10, origin Z 100 and screen Y 105 give y = 1050 + 100 - 1000 = 150. With
        // ScaleFactorX 2, origin X 10 and screen X 30, x = (30 + 20 - 10) / 2 = 20. With
        // ScaleFactorZ 2, z = (150 + 200 - 100) / 2 = 125.
        CPSections sections = (CPSections)EngineFilter.MainObject;
        distortionFactor = sections.DistortionFactor;
        double originX = Double.PositiveInfinity;
        double originZ = Double.PositiveInfinity;
        this.GetGraduationOrigin(sections, ref originX, ref originZ);
        double y = screenWorldPt.Y * distortionFactor + originZ - distortionFactor * originZ;
        double x = ((screenWorldPt.X + (sections.ScaleFactorX * originX)) - originX) / sections.ScaleFactorX;
        double z = (y + (sections.ScaleFactorZ * originZ) - originZ) / sections.ScaleFactorZ;
        return new CPPoint3D(x, z);
      } else {
        double x = screenWorldPt.X;
        double y = (screenWorldPt.Y - originalZ) * distortionFactor + originalZ;
        return new CPPoint3D(x, y);
      }
    }

    /// <summary>
    /// Finds the smallest graduation origin X and Z among the profiles of the current stake. With
    /// no profiles both values stay positive infinity, and the callers use them in arithmetic as
    /// they are.
    /// </summary>
    public void GetGraduationOrigin(CPSections sections, ref double originX, ref double originZ) {
      CPStake stake = sections.CurrentStake;

      originX = Double.PositiveInfinity;
      originZ = Double.PositiveInfinity;

      foreach (CPSectionProfile profile in stake.ProfileCollection.Profiles) {
        originX = (profile.GraduationOriginX < originX) ? profile.GraduationOriginX : originX;
        originZ = (profile.GraduationOriginZ < originZ) ? profile.GraduationOriginZ : originZ;
      }
    }

    /// <summary>
    /// Removes the vertical exaggeration applied for display: y = (Y - z0) / f + z0, with X
    /// unchanged. For example, f = 10, z0 = 100 and Y = 150 give 105. Plan views keep the defaults
    /// 0 and 1, so the point is unchanged.
    /// </summary>
    public CPPoint3D ReturnWorldCoordinates(CPPoint3D distortedPt) {      
      double originalZ = 0;
      double distortionFactor = 1;

      // Vertical alignment views read the reference elevation and distortion factor from the
      // CPVAlignment main object. Profile views use the section distortion factor and the lowest
      // graduation origin Z.
      if (EngineFilter.ObjectTypeFilter == ObjectTypeFilter.VerticalAlignment) {
        CPVAlignment vAlignment = (CPVAlignment)EngineFilter.MainObject;
        originalZ = vAlignment.ReferenceZ;
        distortionFactor = vAlignment.DistortFactor;
      } else if (EngineFilter.ObjectTypeFilter == ObjectTypeFilter.VerticalAlignment) {
        CPStakeout stakeout = (CPStakeout)EngineFilter.MainObject;
        originalZ = stakeout.ReferenceZ;
        distortionFactor = stakeout.DistortFactor;
      } else if (EngineFilter.ObjectTypeFilter == ObjectTypeFilter.Profile) {
        CPSections sections = (CPSections)EngineFilter.MainObject;
        distortionFactor = sections.DistortionFactor;
        double originX = Double.PositiveInfinity;
        this.GetGraduationOrigin(sections, ref originX, ref originalZ);
      }

      double x = distortedPt.X;
      double y = (distortedPt.Y - originalZ) / distortionFactor + originalZ;

      return new CPPoint3D(x, y);
    }

    /// <summary>
    /// Converts a screen delta to drawing units when asked, multiplying X and Y by the view's scale
    /// factors. Z always holds the length of the raw, unscaled delta. For example, deltas 3 and 4
    /// with ScaleFactorX 2 give X 6, Y 4 and Z 5.
    /// </summary>
    public CPPoint3D CalculateDeltas(double deltaX, double deltaY, bool useDistortionFactors) {
      CPPoint3D retorno = new CPPoint3D(deltaX, deltaY, 0);
      if (useDistortionFactors) {
        double scalaFactorX = 1;
        double scalaFactorZ = 1;
        if (EngineFilter.ObjectTypeFilter == ObjectTypeFilter.VerticalAlignment) {
          CPVAlignment vAlignment = (CPVAlignment)EngineFilter.MainObject;
          scalaFactorX = vAlignment.ScaleFactorX;
          scalaFactorZ = vAlignment.ScaleFactorZ;
        } else if (EngineFilter.ObjectTypeFilter == ObjectTypeFilter.VerticalAlignment) {
          CPStakeout stakeout = (CPStakeout)EngineFilter.MainObject;
          scalaFactorX = stakeout.ScaleFactorX;
          scalaFactorZ = stakeout.ScaleFactorZ;
        } else if (EngineFilter.ObjectTypeFilter == ObjectTypeFilter.Profile) {
          CPSections sections = (CPSections)EngineFilter.MainObject;
          scalaFactorX = sections.ScaleFactorX;
          scalaFactorZ = sections.ScaleFactorZ;
        } else {
          scalaFactorX = 1;
          scalaFactorZ = 1;
        }

        retorno.X = retorno.X * scalaFactorX;
        retorno.Y = retorno.Y * scalaFactorZ;
      }
      retorno.Z = Math.Sqrt((deltaX*deltaX) + (deltaY*deltaY));
      return retorno;
    }

    /// <summary>
    /// Fills the caption strings for projection and viewpoint. Any value that is not listed leaves
    /// its string as the caller passed it, which is "" at every call here.
    /// </summary>
    private void SetCaption(CPPointOfView pov, ref string povStr, CPProjectionType projectionType, ref string projectionTypeStr) {

      switch (projectionType) {
        case CPProjectionType.Orthogonal:
          projectionTypeStr = GraphViewStrings.Orthogonal;
          break;
        case CPProjectionType.Perspective:
          projectionTypeStr= GraphViewStrings.Perspective;
          break;
        default:
          break;
      }

      switch (pov) {
        case CPPointOfView.Back:
          povStr = GraphViewStrings.Back;
          break;
        case CPPointOfView.Bottom:
          povStr = GraphViewStrings.Bottom;
          break;
        case CPPointOfView.Free:
          povStr = GraphViewStrings.Free;
          break;
        case CPPointOfView.Front:
          povStr = GraphViewStrings.Front;
          break;
        case CPPointOfView.Left:
          povStr = GraphViewStrings.Left;
          break;
        case CPPointOfView.Right:
          povStr = GraphViewStrings.Right;
          break;
        case CPPointOfView.Top:
          povStr = GraphViewStrings.Top;
          break;
        default:
          break;
      }
    }

    /// <summary>
    /// Projects the pointer through the current engine, even when the event came from another
    /// engine. The status boxes are updated before any manager sees the move.
    /// </summary>
    private void engine_MouseMove(object o, MouseEventArgs e) {
      CPPoint3D screenWorldPt = this.CurrentEngine.Get2Dto3D(e.X, e.Y);
      this.WorldPt = ReturnWorldCoordinates(screenWorldPt);
      // The engine gets the undistorted screen point, while the managers get the world point from
      // ReturnWorldCoordinates.
      this.CurrentEngine.CursorPosition = new CPPoint3D(screenWorldPt);
      UpdatePainel();
      // The menu, selection and object managers always receive moves; the study managers receive
      // them only while their study runs.
      MenuManager.MouseMove(e, this.WorldPt);
      SelectionManager.MouseMove(e, this.WorldPt);
      ObjectManager.MouseMove(e, this.WorldPt);
      if (HorizontalStudyManager != null) { HorizontalStudyManager.MouseMove(e, this.WorldPt); }
      if (VerticalStudyManager != null) { VerticalStudyManager.MouseMove(e, this.WorldPt); }
    }

    /// <summary>
    /// Pointer position in world coordinates, refreshed by every mouse handler.
    /// </summary>
    private CPPoint3D WorldPt;
    /// <summary>
    /// Command saved by SuspendCurrentCommand while the zoom window replaces it;
    /// ResumeCurrentCommand restores and clears it.
    /// </summary>
    private CPObjectCreation suspendedObjectCreation;
    private MouseOperation suspendedMouseOp;
    /// <summary>
    /// Set on the first idle tick.
    /// </summary>
    private bool Loaded;
    /// <summary>
    /// Uses the same routing as the mouse-move handler but does not update the status boxes.
    /// </summary>
    private void engine_MouseDown(object o, MouseEventArgs e) {
			CPPoint3D screenWorldPt = this.CurrentEngine.Get2Dto3D(e.X, e.Y);
			this.WorldPt = ReturnWorldCoordinates(screenWorldPt);
      MenuManager.MouseDown(e, this.WorldPt);
      SelectionManager.MouseDown(e, this.WorldPt);
      ObjectManager.MouseDown(e, this.WorldPt);    
      if (HorizontalStudyManager != null) { HorizontalStudyManager.MouseDown(e, this.WorldPt); }
      if (VerticalStudyManager != null) { VerticalStudyManager.MouseDown(e, this.WorldPt); }
    }

    /// <summary>
    /// Makes the first active, focused engine current before converting the click; if no engine has
    /// focus, the current engine stays. The menu manager is not given clicks.
    /// </summary>
    private void engine_MouseClick(object o, MouseEventArgs e) {
      for (int i = 0; i < Engines.Count; i++) {
        if (Engines[i].Active && (Engines[i] as Control).Focused) {
          currentEngineIdx = i;
          break;
        }
      }

      CPPoint3D screenWorldPt = this.CurrentEngine.Get2Dto3D(e.X, e.Y);
			this.WorldPt = ReturnWorldCoordinates(screenWorldPt);
      SelectionManager.MouseClick(e, this.WorldPt);
      ObjectManager.MouseClick(e, this.WorldPt);
      if (HorizontalStudyManager != null) { HorizontalStudyManager.MouseClick(e, this.WorldPt); }
      if (VerticalStudyManager != null) { VerticalStudyManager.MouseClick(e, this.WorldPt); }      
    }

    /// <summary>
    /// Routes the button release and decides whether the running operation ends.
    /// </summary>
    private void engine_MouseUp(object o, MouseEventArgs e) {
      if (this.MouseOp == MouseOperation.None) {
        // Trace output only; no behaviour depends on it.
        Trace.WriteLine("In engine_MouseUp() - enter with None"); 
      } else if (this.MouseOp == MouseOperation.RotateObject) {
        Trace.WriteLine("In engine_MouseUp() - enter with RotateObject");
      }

      CPPoint3D screenWorldPt = this.CurrentEngine.Get2Dto3D(e.X, e.Y);
			this.WorldPt = ReturnWorldCoordinates(screenWorldPt);
      MenuManager.MouseUp(e, this.WorldPt);
      SelectionManager.MouseUp(e, this.WorldPt);
      if (TraverseManager != null) { TraverseManager.MouseUp(e, this.WorldPt); }

      bool accomplishedOperation = false;
      // Rotation stays active across releases until a manager sets OpStatus to accomplished or
      // canceled; then both mode and status reset.
      if (this.MouseOp == MouseOperation.RotateObject) {
        ObjectManager.MouseUp(e, this.WorldPt);
        if (this.OpStatus != OperationStatus.OperationAccomplished && this.OpStatus != OperationStatus.OperationCanceled) {
          this.MouseOp = MouseOperation.RotateObject;
        } else {
          this.MouseOp = MouseOperation.None;
          this.OpStatus = OperationStatus.None;
        }
      } else if(this.MouseOp == MouseOperation.CreateObject) {
        ObjectManager.MouseUp(e, this.WorldPt);
        // A release that completes a zoom window leaves no creation and MouseOp None. The view
        // then unchecks the zoom command and restores the suspended command, and the study
        // managers do not get this release.
        if (commandZoomWindow.IsChecked && this.MouseOp == MouseOperation.None && ObjectManager.ObjectCreation == null) {
          commandZoomWindow.Checked = Janus.Windows.UI.InheritableBoolean.False;          
          ResumeCurrentCommand();
          accomplishedOperation = true;
        }
      } else {
        ObjectManager.MouseUp(e, this.WorldPt);
      }

      // A release that leaves nothing selected while idle reports the empty selection as null.
      if (this.MouseOp == MouseOperation.None && this.objectSelected != null && this.SelectionManager.FirstSelectedObject == null) {
        this.objectSelected(null);
      }

      if (HorizontalStudyManager != null && !accomplishedOperation) { HorizontalStudyManager.MouseUp(e, this.WorldPt); }
      if (VerticalStudyManager != null && !accomplishedOperation) { VerticalStudyManager.MouseUp(e, this.WorldPt); }

      // Drops the rubber-band start point on the current engine after every release.
      this.CurrentEngine.RegionSelectionPoint = null;
    }

    /// <summary>
    /// Handles the layout and view keys, then always forwards the key to the cursor status and the
    /// managers.
    /// </summary>
    private void engine_KeyDown(object o, KeyEventArgs e) {
      
      switch (e.KeyCode) {
        // Number keys switch layouts only in multi-view filters and mark the document changed so
        // that the layout is saved. The current engine moves to one that is shown in the new
        // layout.
        case Keys.D1:
          if (this.CurrentEngine.Filter.AllowMultipleViews) {            
            ShowEngineControls(1, false);
            currentEngineIdx = 0;
            GraphDoc.Changed = true;
          }
          break;
        case Keys.D2:
          if (this.CurrentEngine.Filter.AllowMultipleViews) {            
            ShowEngineControls(2, false); 
            currentEngineIdx = 1;
            GraphDoc.Changed = true;
          }
          break;
        case Keys.D3:
          if (this.CurrentEngine.Filter.AllowMultipleViews) {
            ShowEngineControls(3, false);
            // Three- and four-view layouts make engine 3, the one in panelView4, current.
            currentEngineIdx = 3;
            GraphDoc.Changed = true;
          }
          break;
        case Keys.D4:
          if (this.CurrentEngine.Filter.AllowMultipleViews) {
            ShowEngineControls(4, false);
            currentEngineIdx = 3;
            GraphDoc.Changed = true;
          }
          break;
        case Keys.D5:
          if (this.CurrentEngine.Filter.AllowMultipleViews) {
            // Five gives four views with halved, symmetric panels.
            ShowEngineControls(4, true);
            currentEngineIdx = 3;
            GraphDoc.Changed = true;
          }          
          break;
        // F4 fits the current engine and F2 reloads and fits all active engines; both mark the
        // document changed.
        case Keys.F4:
          this.FitToScreen();
					this.GraphDoc.Changed = true;
          break;
        case Keys.F2:
          this.RefreshScreen(true);
					this.GraphDoc.Changed = true;
          break;
        case Keys.F3:
          break;
        case Keys.Up:
          if (this.keyUpPressed != null) { this.keyUpPressed(); }
          break;
        case Keys.Down:
          if (this.keyDownPressed != null) { this.keyDownPressed(); }
          break;
        // In horizontal alignment views, Delete works only when every selected object is a
        // stakeout, and any other type blocks it. Other views always delete.
        case Keys.Delete:
          bool allowDeleteObject = true;
          if (EngineFilter.ObjectTypeFilter == SysaNix.ObjectTypeFilter.HorizontalAlignment) {
            foreach (CPGraphObject obj in this.SelectionManager.SelectedObjects) {
              if (obj.GraphType != GraphType.Stakeout) {
                allowDeleteObject = false;
                break;
              }
            }            
          }

          if (allowDeleteObject) this.DeleteObjects();
          break;
        case Keys.Right:
          break;
        case Keys.Help:
          break;
        case Keys.D0:
          break;
      }
      SetCursorStatus();
      SelectionManager.KeyDown(e);
      ObjectManager.KeyDown(e);
      if (HorizontalStudyManager != null) { HorizontalStudyManager.KeyDown(e); }
      if (VerticalStudyManager != null) { VerticalStudyManager.KeyDown(e); }
    }

    /// <summary>
    /// Key releases refresh the cursor hint and reach every manager, including the traverse
    /// manager, which gets no key-down.
    /// </summary>
    private void engine_KeyUp(object o, KeyEventArgs e) {
      SetCursorStatus();
      SelectionManager.KeyUp(e);
      ObjectManager.KeyUp(e);
      if (TraverseManager != null) { TraverseManager.KeyUp(e); }
      if (HorizontalStudyManager != null) { HorizontalStudyManager.KeyUp(e); }
      if (VerticalStudyManager != null) { VerticalStudyManager.KeyUp(e); }
    }

    /// <summary>
    /// Focusing this view makes it and its document current in the application when a project is
    /// open.
    /// </summary>
    private void CPGraphView_Enter(object sender, EventArgs e) {      
      if (AppCfg.Instance.CurrentProjectDoc != null && GraphDoc != null) {
				AppCfg.Instance.CurrentProjectDoc.CurrentGraphDoc = GraphDoc;
        AppCfg.Instance.CurrentGraphView = this;
      }
    }

    private void graphviewContextMenu_Popup(object sender, EventArgs e) {
    }

    /// <summary>
    /// Selects everything and reports the full selection.
    /// </summary>
    private void commandSelectAll_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e) {
      SelectionManager.SelectAllObjects();
      if (this.objectSelected != null) {
        this.objectSelected(SelectionManager.SelectedObjects);
      }
    }

    /// <summary>
    /// Clears the selection and reports null.
    /// </summary>
    private void commandUnselectAll_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e) {
      SelectionManager.UnselectAllObjects();
      if (this.objectSelected != null) {
        this.objectSelected(null);
      }
    }

    public void OnObjectCreated(CPGraphObject obj) {
      if (this.objectCreated != null) { this.objectCreated(obj); }
    }

    /// <summary>
    /// Notifies subscribers first, then returns to idle mode, which resets cursor and prompt, and
    /// drops the creation tool.
    /// </summary>
    public void OnEndObjectCreation() {
      if (this.objectCreationEnded != null) { this.objectCreationEnded(); }
      this.MouseOp = MouseOperation.None;
      ObjectManager.ObjectCreation = null;
    }

    private void ObjectManager_ObjectChanged(CPGraphObject obj) {
      if (objectChanged != null) {
        objectChanged(obj);
      }
    }
    
    public void ObjectManager_ObjectMoved(CPGraphObjCollection objs) {
      if (this.objectMoved != null) { this.objectMoved(objs); }
    }

    public void ObjectManager_ObjectRotated(CPGraphObjCollection objs) {
      if (this.objectRotated != null) { this.objectRotated(objs); }
    }

    private void ObjectManager_ObjectRemoved(CPGraphObjCollection objs) {
      if (objectRemoved != null) { objectRemoved(objs); }
    }

    private void ObjectManager_ObjectSelected(CPGraphObjCollection objs) {
      if (this.objectSelected != null) { this.objectSelected(objs); }
    }

    /// <summary>
    /// The button's checked state is the on/off switch: unchecked starts PHI creation and checked
    /// ends it.
    /// </summary>
    private void commandCreatePIH_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e) {
      if (commandCreatePIH.Checked == Janus.Windows.UI.InheritableBoolean.False) {
        StartPHICreationOperation();
      } else {
        EndPHICreationOperation();
      }
    }

    /// <summary>
    /// Installs a PHI creation tool as the object manager's creation and disables the horizontal
    /// study button until it ends. MouseOp is not changed here.
    /// </summary>
    public void StartPHICreationOperation() {
      commandCreatePIH.Checked = Janus.Windows.UI.InheritableBoolean.True;
      CPPHICreation obj = new CPPHICreation(this);
      obj.PHICreated += ObjectManager_PIHCreated;
      obj.PHICreationEnded += new PIHCreationEndedEventHandler(ObjectManager_PHICreationEnded);
      Prompt = CPTG3DStrings.String84;
      ObjectManager.ObjectCreation = obj;
      commandHStudyStart.Enabled = Janus.Windows.UI.InheritableBoolean.False;
    }

    private void ObjectManager_PIHCreated(CPPoint3D point) {
      if (phiCreated != null) {
        phiCreated(point);
      }
    }

    /// <summary>
    /// When the tool reports its end, object creation is closed and the button state is restored.
    /// </summary>
    private void ObjectManager_PHICreationEnded() {
      this.OnEndObjectCreation();
      EndPHICreationOperation();
    }

    /// <summary>
    /// Clears temporary drawings on the current engine, closes object creation and re-enables the
    /// horizontal study button.
    /// </summary>
    public void EndPHICreationOperation() {
      commandCreatePIH.Checked = Janus.Windows.UI.InheritableBoolean.False;
      CurrentEngine.ClearTemporaryList();
      this.Prompt = "";
      OnEndObjectCreation();
      commandHStudyStart.Enabled = Janus.Windows.UI.InheritableBoolean.True;
    }

    private void commandDelete_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e) {
      DeleteObjects();
    }

    /// <summary>
    /// With a removal subscriber the selection is only handed over. Otherwise the user confirms,
    /// the selection is deleted and the engines reload without fitting.
    /// </summary>
    private void DeleteObjects() {
      if (objectRemoved != null) {
        objectRemoved(SelectionManager.SelectedObjects);
      } else {
        if (CPUserMessage.ShowQuestion(GraphViewStrings.String11, "") == DialogResult.Yes) {
          SelectionManager.DeleteSelected();
          RefreshScreen(false);
        }
      }
    }

    /// <summary>
    /// Lets the owner enable or disable the horizontal study button.
    /// </summary>
    public void EnableHStudyButton(bool enable) {
      commandHStudyStart.Enabled = enable ? Janus.Windows.UI.InheritableBoolean.True : Janus.Windows.UI.InheritableBoolean.False;
    }

    /// <summary>
    /// Toggles the study the same way the PHI button toggles creation.
    /// </summary>
    private void commandHStudyStart_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e) {
      if (commandHStudyStart.Checked == Janus.Windows.UI.InheritableBoolean.False) {
        StartHorizontalStudyOperation();
      } else {
        EndHorizontalStudyOperation();
      }
    }

    /// <summary>
    /// Creates a new manager for each study; PHI creation is disabled while it runs.
    /// </summary>
    private void StartHorizontalStudyOperation() {
      commandHStudyStart.Checked = Janus.Windows.UI.InheritableBoolean.True;
      HorizontalStudyManager = new CPHorizontalStudyManager(this);
      HorizontalStudyManager.HorizontalStudyCreated += HorizontalStudyManager_HorizontalStudyCreated;
      HorizontalStudyManager.ContextMenuRequested += HorizontalStudyManager_ContextMenuRequested;
      MouseOp = MouseOperation.HorizontalAlignmentStudy;
      Prompt = CPTG3DStrings.String85;
      commandCreatePIH.Enabled = Janus.Windows.UI.InheritableBoolean.False;
    }

    /// <summary>
    /// While a zoom window has suspended the study, no context menu is shown.
    /// </summary>
    private void HorizontalStudyManager_ContextMenuRequested(object sender, Point position) {
      if (!HorizontalStudyManager.Suspended) {
        studyContextMenu.Show(this, position);
      }
    }

    /// <summary>
    /// Marks the document changed, notifies subscribers, tears down the study and then closes
    /// object creation.
    /// </summary>
    private void HorizontalStudyManager_HorizontalStudyCreated() {
      this.GraphDoc.Changed = true;
      if (horizontalStudyCreated != null) {
        horizontalStudyCreated();
      }
      EndHorizontalStudyOperation();
      this.OnEndObjectCreation();
    }

    /// <summary>
    /// Dropping the manager ends all study input routing, since each handler checks it for null.
    /// </summary>
    private void EndHorizontalStudyOperation() {
      commandHStudyStart.Checked = Janus.Windows.UI.InheritableBoolean.False;
      MouseOp = MouseOperation.None;
      HorizontalStudyManager = null;
      Prompt = "";
      commandCreatePIH.Enabled = Janus.Windows.UI.InheritableBoolean.True;
    }

    /// <summary>
    /// The stakeout for the study is the view's main object, so the vertical study button requires
    /// MainObject to be a CPStakeout.
    /// </summary>
    private void commandVStudyStart_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e) {
      if (commandVStudyStart.Checked == Janus.Windows.UI.InheritableBoolean.False) {
        StartVerticalStudyOperation((CPStakeout)EngineFilter.MainObject);
      } else {
        EndVerticalStudyOperation();
      }
    }

    /// <summary>
    /// Vertical study setup. The study also ends when its manager reports that creation ended.
    /// </summary>
    private void StartVerticalStudyOperation(CPStakeout stakeout) {
      commandVStudyStart.Checked = Janus.Windows.UI.InheritableBoolean.True;
      VerticalStudyManager = new CPVerticalStudyManager(this, stakeout);
      VerticalStudyManager.VerticalStudyCreated += VerticalStudyManager_VerticalStudyCreated;
      VerticalStudyManager.ContextMenuRequested += VerticalStudyManager_ContextMenuRequested;
      VerticalStudyManager.ObjectCreationEnded += VerticalStudyManager_ObjectCreationEnded;
      MouseOp = MouseOperation.VerticalAlignmentStudy;
      Prompt = CPTG3DStrings.String87;
    }

    private void VerticalStudyManager_ContextMenuRequested(object sender, Point position) {
      if (!VerticalStudyManager.Suspended) {
        studyContextMenu.Show(this, position);
      }
    }

    /// <summary>
    /// Notifies with the new alignment, closes object creation and then ends the study. This path
    /// does not mark the document changed.
    /// </summary>
    private void VerticalStudyManager_VerticalStudyCreated(CPVAlignment vAlignment) {
      if (verticalStudyCreated != null) {
        verticalStudyCreated(vAlignment);
      }
      OnEndObjectCreation();
      EndVerticalStudyOperation();
    }

    private void EndVerticalStudyOperation() {
      commandVStudyStart.Checked = Janus.Windows.UI.InheritableBoolean.False;
      MouseOp = MouseOperation.None;
      VerticalStudyManager = null; 
      Prompt = "";      
    }

    private void VerticalStudyManager_ObjectCreationEnded() {
      EndVerticalStudyOperation();
    }

    /// <summary>
    /// Adjusts the shared study menu for the running study. A horizontal study shows the tangent,
    /// circular and spiral items; a vertical study shows ramp, parabola and circular. Remove-last
    /// appears only after the study has started.
    /// </summary>
    private void studyContextMenu_Popup(object sender, EventArgs e) {
      if (MouseOp == MouseOperation.HorizontalAlignmentStudy) {
        commandStudyTangent1.Visible = Janus.Windows.UI.InheritableBoolean.True;
        commandStudyCirular1.Visible = Janus.Windows.UI.InheritableBoolean.True;
        commandStudyIncomingSpiral1.Visible = Janus.Windows.UI.InheritableBoolean.True;
        commandStudyOutgoingSpiral1.Visible = Janus.Windows.UI.InheritableBoolean.True;
        
        // Previous-radius items appear only when the horizontal manager allows reusing the
        // previous radius.
        if (HorizontalStudyManager.AllowPreviousRadius) {
          commandStudyCircularPreviousRadius1.Visible = Janus.Windows.UI.InheritableBoolean.True;
          commandStudyOutgoingSpiralPreviousRadius1.Visible = Janus.Windows.UI.InheritableBoolean.True;
        } else {
          commandStudyCircularPreviousRadius1.Visible = Janus.Windows.UI.InheritableBoolean.False;
          commandStudyOutgoingSpiralPreviousRadius1.Visible = Janus.Windows.UI.InheritableBoolean.False;
        }

        if (HorizontalStudyManager.Started) {
          commandStudySeparator1.Visible = Janus.Windows.UI.InheritableBoolean.True;
          commandStudyRemoveLast1.Visible = Janus.Windows.UI.InheritableBoolean.True;
        } else {
          commandStudySeparator1.Visible = Janus.Windows.UI.InheritableBoolean.False;
          commandStudyRemoveLast1.Visible = Janus.Windows.UI.InheritableBoolean.False;
        }

        commandStudyRamp1.Visible = Janus.Windows.UI.InheritableBoolean.False;
        commandStudyParabola1.Visible = Janus.Windows.UI.InheritableBoolean.False;
      } else {
        commandStudyRamp1.Visible = Janus.Windows.UI.InheritableBoolean.True;
        commandStudyParabola1.Visible = Janus.Windows.UI.InheritableBoolean.True;
        commandStudyCirular1.Visible = Janus.Windows.UI.InheritableBoolean.True;
        
		// The vertical branch needs VerticalStudyManager, which holds here because only the two
		// study managers' requests show this menu.
		if (VerticalStudyManager.Started) {
		  commandStudySeparator1.Visible = Janus.Windows.UI.InheritableBoolean.True;
		  commandStudyRemoveLast1.Visible = Janus.Windows.UI.InheritableBoolean.True;
		} else {
		  commandStudySeparator1.Visible = Janus.Windows.UI.InheritableBoolean.False;
		  commandStudyRemoveLast1.Visible = Janus.Windows.UI.InheritableBoolean.False;
		}
		
		commandStudyTangent1.Visible = Janus.Windows.UI.InheritableBoolean.False;
        commandStudyIncomingSpiral1.Visible = Janus.Windows.UI.InheritableBoolean.False;
        commandStudyOutgoingSpiral1.Visible = Janus.Windows.UI.InheritableBoolean.False;
        commandStudyCircularPreviousRadius1.Visible = Janus.Windows.UI.InheritableBoolean.False;
        commandStudyOutgoingSpiralPreviousRadius1.Visible = Janus.Windows.UI.InheritableBoolean.False;
      }
    }

    /// <summary>
    /// Tangent and spiral commands appear only in horizontal studies, so they always go to the
    /// horizontal manager.
    /// </summary>
    private void commandStudyTangent_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e) {
      HorizontalStudyManager.TangentSelected();
    }

    /// <summary>
    /// Circular, remove-last and finish are shared between the studies, and the current mode picks
    /// the manager.
    /// </summary>
    private void commandStudyCirular_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e) {
      if (MouseOp == MouseOperation.HorizontalAlignmentStudy) {
        HorizontalStudyManager.CircularSelected();
      } else {
        VerticalStudyManager.CircularSelected();
      }
    }

    private void commandStudyCircularPreviousRadius_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e) {
      HorizontalStudyManager.FixedRadiusCircularSelected();
    }
    private void commandStudyIncomingSpiral_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e) {
      HorizontalStudyManager.IncomingSpiralSelected();
    }

    private void commandStudyOutgoingSpiral_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e) {
      HorizontalStudyManager.OutgoingSpiralSelected();
    }

    private void commandStudyOutgoingSpiralPreviousRadius_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e) {
      HorizontalStudyManager.FixedRadiusOutgoingSpiralSelected();
    }

    /// <summary>
    /// Ramp and parabola appear only in vertical studies.
    /// </summary>
    private void commandStudyRamp_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e) {
      VerticalStudyManager.RampSelected();
    }

    private void commandStudyParabola_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e) {
      VerticalStudyManager.ParabolaSelected();
    }

    private void commandStudyRemoveLast_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e) {
      if (MouseOp == MouseOperation.HorizontalAlignmentStudy) {
        HorizontalStudyManager.RemoveLastElementSelected();
      } else {
        VerticalStudyManager.RemoveLastElementSelected();
      }
    }

    private void commandStudyFinish_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e) {
      if (MouseOp == MouseOperation.HorizontalAlignmentStudy) {
        HorizontalStudyManager.FinishSelected();
      } else {
        VerticalStudyManager.FinishSelected();
      }
    }

    /// <summary>
    /// Replaces the selection with the graphic point of a traverse point. A null point, or one
    /// without a graphic reference, just clears the selection.
    /// </summary>
    public void SelectTraversePoint(CPSurveyTraversePoint point) {
      this.SelectionManager.UnselectAllObjects();
      if (point == null || point.Reference == null) {
        return;
      }
      CPGraphPoint graphObj = (CPGraphPoint)point.Reference;
      this.SelectionManager.AddObject(graphObj, EngineFilter);
    }

    /// <summary>
    /// This relies on the declaration order of MouseOperation: every member at or after
    /// CogoParallel counts as a COGO operation. A new member placed after it changes cursor, snap
    /// and selection behaviour in this view.
    /// </summary>
    public bool IsCogoOperation {
      get {
        return this.MouseOp >= MouseOperation.CogoParallel;
      }
    }

    /// <summary>
    /// True only during horizontal or vertical alignment studies.
    /// </summary>
    public bool IsStudyOperation {
      get {
        return (this.MouseOp == MouseOperation.HorizontalAlignmentStudy || this.MouseOp == MouseOperation.VerticalAlignmentStudy);
      }
    }

    /// <summary>
    /// Starting a sequence first cancels any open zoom window. Ending it asks the user to accept
    /// the sequence from BuildSequenceStr when objects were picked; accepting calls EndOperation,
    /// refusing clears the drawn sequence, and the mode ends either way.
    /// </summary>
    private void commandTraverseSequence_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e) {
      if (commandTraverseSequence.Checked == Janus.Windows.UI.InheritableBoolean.False) {
        if (commandZoomWindow.IsChecked) {
          commandZoomWindow.Checked = Janus.Windows.UI.InheritableBoolean.False;
          OnEndObjectCreation();
        }
        StartTraverseSequence();
      } else {
        if (TraverseManager.SelectedObjects != null && TraverseManager.SelectedObjects.Count > 0) {
          string sequence = TraverseManager.BuildSequenceStr();
          if (CPUserMessage.ShowQuestion(sequence + "\n" + ManagersStrings.String14, "") == DialogResult.Yes) {
            TraverseManager.EndOperation();
          } else {
            TraverseManager.ClearGraphicSequence();
          }
        }
        EndTraverseSequence();
      }
    }

    /// <summary>
    /// Installs a traverse manager and switches to sequence mode, which sets the selection cursor.
    /// </summary>
    private void StartTraverseSequence() {
      commandTraverseSequence.Checked = Janus.Windows.UI.InheritableBoolean.True;
      TraverseManager = new CPTraverseManager(this);
      TraverseManager.TraverseSequenceEnded += TraverseManager_TraverseSequenceEnded;
      MouseOp = MouseOperation.TraverseSequence;
      Prompt = CPTG3DStrings.String70;
    }

    /// <summary>
    /// Switching to mode None also restores the default cursor.
    /// </summary>
    private void EndTraverseSequence() {
      commandTraverseSequence.Checked = Janus.Windows.UI.InheritableBoolean.False;      
      Prompt = "";
      MouseOp = MouseOperation.None;
      TraverseManager = null;      
    }

    private void TraverseManager_TraverseSequenceEnded(List<string> stationList) {
      if (stationList.Count > 0) {
        traverseSequenceEnded(stationList);
      }
      EndTraverseSequence();
    }

    /// <summary>
    /// Replaces the selection with the given points, skipping null entries. A null or empty list
    /// just clears the selection.
    /// </summary>
    public void SelectPoints(List<CPGraphPoint> graphPoints) {
      this.SelectionManager.UnselectAllObjects();
      if (graphPoints == null || graphPoints.Count == 0) {
        return;
      }
      foreach (CPGraphPoint graphPt in graphPoints) {
        if (graphPt != null) {
          this.SelectionManager.AddObject(graphPt, EngineFilter);
        }
      }
    }

    /// <summary>
    /// Selects the given points and deletes them with no confirmation and no screen refresh. A null
    /// or empty list only clears the selection.
    /// </summary>
    public void DeletePoints(List<CPGraphPoint> graphPoints) {
      this.SelectionManager.UnselectAllObjects();
      if (graphPoints == null || graphPoints.Count == 0) {
        return;
      }
      foreach (CPGraphPoint graphPt in graphPoints) {
        if (graphPt != null) {
          this.SelectionManager.AddObject(graphPt, EngineFilter);          
        }
      }      
      this.SelectionManager.DeleteSelected();
    }

    /// <summary>
    /// Centre, zoom-in and zoom-out all act on the current engine, cast to the OpenGL control.
    /// </summary>
    private void commandCenter_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e) {
			(this.CurrentEngine as CPOpenGLControl).CenterScreen();
    }

    private void commandFitToScreen_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e) {
      this.FitToScreen();
    }

    private void commandZoomIn_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e) {
      (this.CurrentEngine as CPOpenGLControl).ZoomIn();
    }

    private void commandZoomOut_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e) {
      (this.CurrentEngine as CPOpenGLControl).ZoomOut();
    }

    /// <summary>
    /// Toggles a zoom window. Turning it on suspends the running command before replacing the
    /// object manager's creation with a window tool; reversing these steps would lose the saved
    /// creation. Turning it off closes creation and restores the suspended command.
    /// </summary>
    private void commandZoomWindow_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e) {
      if (commandZoomWindow.IsChecked) {
        commandZoomWindow.Checked = Janus.Windows.UI.InheritableBoolean.False;
        OnEndObjectCreation();
        ResumeCurrentCommand();
      } else {
        SuspendCurrentCommand();
        ObjectManager.ObjectCreation = new CPOpenWindowCreation(this);
        commandZoomWindow.Checked = Janus.Windows.UI.InheritableBoolean.True;
      }
    }

    /// <summary>
    /// Asks for new scales in a dialog and refreshes only when a value changed. New profile and
    /// section scales are refitted, while a new plan scale refreshes without fitting.
    /// </summary>
    private void commandScale_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e) {
      if (!this.EngineFilter.IsPlan) {
        if (EngineFilter.ObjectTypeFilter == ObjectTypeFilter.VerticalAlignment || EngineFilter.ObjectTypeFilter == ObjectTypeFilter.VerticalAlignment) {
          DlgScaleProfile dlg = new DlgScaleProfile(GraphDoc.CurrentScaleProfileX, GraphDoc.CurrentScaleProfileY);
          if (dlg.ShowDialog() == DialogResult.OK) {
            if (GraphDoc.CurrentScaleProfileY != dlg.ScaleY || GraphDoc.CurrentScaleProfileX != dlg.ScaleX) {
              GraphDoc.CurrentScaleProfileY = dlg.ScaleY;
              GraphDoc.CurrentScaleProfileX = dlg.ScaleX;
              this.GraphDoc.Changed = true;
              RefreshScreen(true);
              FormatScaleButton();
            }
          }
        } else {
          DlgScaleProfile dlg = new DlgScaleProfile(GraphDoc.CurrentScaleSectionsX, GraphDoc.CurrentScaleSectionsY);
          if (dlg.ShowDialog() == DialogResult.OK) {
            if (GraphDoc.CurrentScaleSectionsY != dlg.ScaleY || GraphDoc.CurrentScaleSectionsX != dlg.ScaleX) {
              GraphDoc.CurrentScaleSectionsY = dlg.ScaleY;
              GraphDoc.CurrentScaleSectionsX = dlg.ScaleX;
              this.GraphDoc.Changed = true;
              RefreshScreen(true);
              FormatScaleButton();
            }
          }
        }
      } else {
        DlgGraphicScale dlg = new DlgGraphicScale(GraphDoc.CurrentScale);
        if (dlg.ShowDialog() == DialogResult.OK) {
          if (GraphDoc.CurrentScale != dlg.GraphicScale) {
            GraphDoc.CurrentScale = dlg.GraphicScale;
            this.GraphDoc.Changed = true;
            RefreshScreen(false);
            FormatScaleButton();
          }
        }
      }
    }

    /// <summary>
    /// Pauses any running study or traverse and disables its button. A running creation tool and
    /// its mode are saved for ResumeCurrentCommand, but the tool stays set until the caller
    /// replaces it.
    /// </summary>
    private void SuspendCurrentCommand() {
      if (HorizontalStudyManager != null) {
        HorizontalStudyManager.Suspend();
        commandHStudyStart.Enabled = Janus.Windows.UI.InheritableBoolean.False;
      }
      if (VerticalStudyManager != null) {
        VerticalStudyManager.Suspend();
        commandVStudyStart.Enabled = Janus.Windows.UI.InheritableBoolean.False;
      }
      if (TraverseManager != null) {
        TraverseManager.Suspend();
        commandTraverseSequence.Enabled = Janus.Windows.UI.InheritableBoolean.False;
      }
      if (ObjectManager.ObjectCreation != null) {
        suspendedObjectCreation = ObjectManager.ObjectCreation;
        suspendedMouseOp = MouseOp;
        if (suspendedObjectCreation is CPPHICreation) {
          commandCreatePIH.Enabled = Janus.Windows.UI.InheritableBoolean.False;
        }        
      }
    }

    /// <summary>
    /// Reverses SuspendCurrentCommand: it resumes the managers, re-enables their buttons and puts
    /// back the saved creation with its mode.
    /// </summary>
    private void ResumeCurrentCommand() {
      if (HorizontalStudyManager != null) {
        HorizontalStudyManager.Resume();
        commandHStudyStart.Enabled = Janus.Windows.UI.InheritableBoolean.True;
      }
      if (VerticalStudyManager != null) {
        VerticalStudyManager.Resume();
        commandVStudyStart.Enabled = Janus.Windows.UI.InheritableBoolean.True;
      }
      if (TraverseManager != null) {
        TraverseManager.Resume();
        commandTraverseSequence.Enabled = Janus.Windows.UI.InheritableBoolean.True;
      }
      if (suspendedObjectCreation != null) {
        ObjectManager.ObjectCreation = suspendedObjectCreation;
        suspendedObjectCreation = null;
        MouseOp = suspendedMouseOp;
        if (ObjectManager.ObjectCreation is CPPHICreation) {
          commandCreatePIH.Enabled = Janus.Windows.UI.InheritableBoolean.True;
        }        
      }
    }

    /// <summary>
    /// Casts the selected value back to CarriagewaySide; a null selection raises nothing.
    /// </summary>
    private void comboCarriagewaySide_SelectedValueChanged(object sender, EventArgs e) {
      if (this.carriagewaySideChanged != null && this.comboCarriagewaySide.SelectedValue != null) {
        this.carriagewaySideChanged(new CarriagewaySideChangedEventArgs((TortaTix.CarriagewaySide)this.comboCarriagewaySide.SelectedValue));
      }
    }

    /// <summary>
    /// The selected value is the CPVolumes stored in the item, so with no selection the event
    /// carries null.
    /// </summary>
    private void comboVolumes_SelectedValueChanged(object sender, EventArgs e) {
      TortaTix.Roads.Sections.Volumes.CPVolumes volume = (TortaTix.Roads.Sections.Volumes.CPVolumes)this.comboVolumes.SelectedValue;
      if (this.volumeChanged != null) {
        this.volumeChanged(new VolumeChangedEventArgs(volume));
      }
    }

    /// <summary>
    /// Reports the check box's new state.
    /// </summary>
    private void checkShowPoints_CheckedChanged(object sender, EventArgs e) {
      if (this.showPointsChanged != null) {
        this.showPointsChanged(new ShowPointsChangedEventArgs(checkShowPoints.Checked));
      }
    }

    /// <summary>
    /// Enables drag and drop only on the current engine, and each call adds the handlers once more.
    /// </summary>
    public void AllowDragDrop() {
      Control ctrl = CurrentEngine as Control;
      ctrl.AllowDrop = true;
      ctrl.DragEnter += new DragEventHandler(engine_DragEnter);
      ctrl.DragDrop += new DragEventHandler(engine_DragDrop);
    }

    /// <summary>
    /// Drag events on the engine are re-raised as this control's own, so handlers attached to the
    /// view receive them.
    /// </summary>
    private void engine_DragDrop(object sender, DragEventArgs e) {
      this.OnDragDrop(e);
    }

    private void engine_DragEnter(object sender, DragEventArgs e) {
      this.OnDragEnter(e);
    }
	}
}
