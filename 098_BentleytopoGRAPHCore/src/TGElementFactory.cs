/*
 * Creates topoGRAPH objects in a MicroStation model and stores their attributes as EC instances.
 * Most Create methods check the model, build a cell through the COM application and add it to the
 * model. They then tag it, write a type XAttribute under the element ID, fill an EC instance for
 * that ID and commit it in a change set. The CreatePoint overloads that take a ChangeSet only
 * queue their instance for the caller to commit. The UpdateStyle methods copy a style's fields
 * into EC properties as strings, and paired helpers turn mesh and ramp types into stored labels
 * and back. The override fields set by the Set and Clear methods are shared state that
 * UpdateElementProperties reads, so they apply to every element written until they are cleared.
 */
using System;
using System.Collections.Generic;
using Bentley.Civil.DTM;
using Bentley.DTM.Element;
using Bentley.MicroStation;
using Bentley.Interop.MicroStationDGN;
using Bentley.ECObjects.Instance;
using System.Drawing;
using SysaNix;
using TortaTix.BasicObjects;
using CPGraphic.GraphObject;
using CPGraphic.Style;
using CPGraphic.Attribute;
using CPGraphic.Font;
using Bentley.Civil.DTM.ImportExport;
using Bentley.EC.Persistence;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using InteropUtilities = Bentley.MicroStation.InteropServices.Utilities;
using System.Globalization;

namespace Bentley.topoGRAPH.Core
{
    public partial class TGElementFactory : ITGElementFactory
    {
        #region Unit Conversion Denominators

        /// <summary>
        /// Each unit has a numerator and a denominator constant, and NUMERATOR/DENOMINATOR is that
        /// unit's count in one meter. For example, millimeters give 1000/1 = 1000, centimeters
        /// 100/1 = 100 and kilometers 1/1000 = 0.001.
        /// </summary>
        private const double MILLIMETERS_DENOMINATOR = 1;
        private const double CENTIMETERS_DENOMINATOR = 1;
        private const double METERS_DENOMINATOR = 1;
        private const double KILOMETERS_DENOMINATOR = 1000;

        /// <summary>
        /// Feet give 10000/3048 ≈ 3.2808399. Survey feet give 39370/12000 ≈ 3.2808333, which is
        /// slightly fewer per meter, so the two pairs must not be swapped.
        /// </summary>
        private const double FEET_DENOMINATOR = 3048;
        private const double SURVEYFEET_DENOMINATOR = 12000;
        private const double INCHES_DENOMINATOR = 254;
        /// <summary>
        /// Inches give 10000/254 ≈ 39.37, and miles give 10000/16093440 ≈ 0.000621371.
        /// </summary>
        private const double MILES_DENOMINATOR = 16093440;

        private const double MILLIMETERS_NUMERATOR = 1000;
        private const double CENTIMETERS_NUMERATOR = 100;
        private const double METERS_NUMERATOR = 1;
        private const double KILOMETERS_NUMERATOR = 1;

        private const double FEET_NUMERATOR = 10000;
        private const double SURVEYFEET_NUMERATOR = 39370;
        private const double INCHES_NUMERATOR = 10000;
        private const double MILES_NUMERATOR = 10000;

        #endregion
        #region Fields

        #region OverrideVariables
        /// <summary>
        /// Each override is a flag plus its value, and both are handed to
        /// Module1.UpdateElementProperties. The Clear methods reset only the flag, so the old value
        /// stays in the field.
        /// </summary>
        private bool _colorOverride;
        private uint _rawColor;

        /// <summary>
        /// A level id of 0 or below never sets this flag (see SetLevelOverride).
        /// </summary>
        private bool _levelOverride;
        private int _levelId;

        /// <summary>
        /// This pair is passed for every element type except 17, where the text style pair takes
        /// its place.
        /// </summary>
        private bool _lineStyleOverride;
        private int _lineStyleId;

        /// <summary>
        /// There is no flag for this setting: the bool goes straight into every
        /// UpdateElementProperties call until SetIsConstruction changes it.
        /// </summary>
        private bool _isConstruction;

        /// <summary>
        /// This value is only set by SetLineWeightOverride when it is positive.
        /// </summary>
        private int _lineWeight;
        private bool _lineWeightOverride;

        /// <summary>
        /// For elements whose type is 17, UpdateElementProperties passes this pair in the slot the
        /// line style pair fills for other types.
        /// </summary>
        protected bool _textStyleOverride;
        protected int _styleId;
        #endregion

        /// <summary>
        /// This is filled from the factory when the object is built. The Create methods in this
        /// file call PersistenceServiceFactory.GetService() themselves, so replacing it through the
        /// property does not change where they commit.
        /// </summary>
        private PersistenceService _persistenceService =
            PersistenceServiceFactory.GetService();
        #endregion
        /// <summary>
        /// Every override starts off and construction is false, so elements written before any Set
        /// call keep their own symbology.
        /// </summary>
        public TGElementFactory()
        {
            this._colorOverride = false;

            this._levelOverride = false;

            this._lineStyleOverride = false;

            this._lineWeightOverride = false;

            this._isConstruction = false;

            this._textStyleOverride = false;
        }

        #region Properties
        public PersistenceService PersistenceService
        {
            get { return _persistenceService; }
            set { _persistenceService = value; }
        }
        #endregion
        #region ITGElementFactory Members
        #region SetColorOverride
        /// <summary>
        /// Only a positive value turns the override on. A value of 0 or less turns it off instead
        /// of setting that color, so SetColorOverride(0) acts like ClearColorOverride.
        /// </summary>
        public virtual void SetColorOverride(int rawColor)
        {
            if (rawColor > 0)
            {
                this._rawColor = (uint)rawColor;
                this._colorOverride = true;
            }
            else
            {
                this._colorOverride = false;
            }

        }
        /// <summary>
        /// Unlike the int overload, there is no positive check here. The override is always turned
        /// on, even when all four components are 0, with whatever Utilities.ColorFromRGBA returns
        /// for pModel.
        /// </summary>
        public virtual void SetColorOverride(ITGModel pModel, byte r, byte g, byte b, byte a)
        {
            this._rawColor = Utilities.ColorFromRGBA(pModel, r, g, b, a);
            this._colorOverride = true;
        }
        #endregion
        #region ClearColorOverride
        /// <summary>
        /// Only the flag is reset, and _rawColor keeps its last value.
        /// </summary>
        public virtual void ClearColorOverride()
        {
            this._colorOverride = false;
        }
        #endregion
        #region SetLevelOverride
        /// <summary>
        /// Level ids of 0 or below turn the override off rather than setting level 0.
        /// </summary>
        public virtual void SetLevelOverride(int levelId)
        {
            if (levelId > 0)
            {
                this._levelOverride = true;
                this._levelId = levelId;
            }
            else
            {
                this._levelOverride = false;
            }

        }
        #endregion
        #region ClearLevelOverride
        public virtual void ClearLevelOverride()
        {
            this._levelOverride = false;
        }
        #endregion
        #region SetLineStyleOverride
        /// <summary>
        /// There is no range check: any id, including 0 or a negative one, turns the override on.
        /// Only ClearLineStyleOverride turns it off.
        /// </summary>
        public virtual void SetLineStyleOverride(int linestyleId)
        {
            this._lineStyleOverride = true;
            this._lineStyleId = linestyleId;

        }
        #endregion
        #region ClearLineStyleOverride
        public virtual void ClearLineStyleOverride()
        {
            this._lineStyleOverride = false;
        }
        #endregion
        #region SetIsConstruction
        /// <summary>
        /// No Clear method exists for this setting, so pass false to end it. The value holds for
        /// every later element.
        /// </summary>
        public virtual void SetIsConstruction([MarshalAs(UnmanagedType.U1)] bool a)
        {
            _isConstruction = a;
        }
        #endregion
        #region SetTextStyleOverride
        /// <summary>
        /// A style id of 0 or below turns the text style override off.
        /// </summary>
        public virtual void SetTextStyleOverride(int styleId)
        {
            if (styleId > 0)
            {
                this._textStyleOverride = true;
                this._styleId = styleId;
            }
            else
            {
                this._textStyleOverride = false;
            }

        }
        #endregion
        #region ClearTextStyleOverride
        public virtual void ClearTextStyleOverride()
        {
            this._textStyleOverride = false;
        }
        #endregion
        #region SetLineWeightOverride
        /// <summary>
        /// A weight of 0 or less turns the override off, so weight 0 cannot be forced through this
        /// method.
        /// </summary>
        public virtual void SetLineWeightOverride(int lineWeight)
        {
            if (lineWeight > 0)
            {
                this._lineWeight = lineWeight;
                this._lineWeightOverride = true;
            }
            else
            {
                this._lineWeightOverride = false;
            }
        }
        #endregion
        #region ClearLineWeightOverride
        public virtual void ClearLineWeightOverride()
        {
            this._lineWeightOverride = false;
        }
        #endregion
        #region CreateRamp
        /// <summary>
        /// Builds a ramp cell from elements at origin, adds it to the model and stores its ramp
        /// style in a committed "Ramp" EC instance. Returns the new element ID. A null model, a
        /// null model ref or a null elements array throws ArgumentNullException before anything is
        /// created.
        /// </summary>
        public virtual unsafe uint CreateRamp(ITGModel model, string name, Element[] elements,
                                              Point3d origin, [MarshalAs(UnmanagedType.U1)] bool isPointCell,
                                              out IECInstance instance, CPStyleRampStyle rampStyle)
        {
            if ((model != null) &&
                (model.GetModelRef() != null) &&
                (elements != null))
            {
                // The cell exists only in memory until AddElement writes it. Its ID is read only
                // after that call.
                CellElement acadElement = InteropUtilities.ComApp.CreateCellElement1(name, ref elements, ref origin, isPointCell);

                // The native model ref pointer is cast to int to look up the matching COM model
                // reference.
                InteropUtilities.ComApp.MdlGetModelReferenceFromModelRefP((int)model.GetModelRef()).AddElement(acadElement);

                uint id = (uint)acadElement.ID;

                // Tagged and listed in the element table as the point symbol is, so the model's queries find it.
                TagElement(model, Guid.NewGuid(), Bentley.Internal.MicroStation.Elements.Element.FromElementId(id));

                // The type attribute is written before the EC instance is made, so it stays on the
                // element even if a later step throws.
                TGXAttribute.WriteTypeElement(model, GraphType.Ramp, id);

                // The EC instance is keyed to the element by its ID, under the "Ramp" class.
                IECInstance ecInst = TGECHelper.CreateECInstance(model.ECConnection, model.ECSchema, "Ramp", model.GetModelRef(), id);

                // The style must be filled in before the commit below, because the instance is
                // added once as New and not committed again here.
                UpdateStyleRamp(ecInst, rampStyle);

                PersistenceService persistenceService = PersistenceServiceFactory.GetService();

                ChangeSet changeSet = new ChangeSet();
                changeSet.Add(ecInst, ChangeSetElementState.New);

                // The commit happens at once in a change set of its own, unlike the CreatePoint
                // overloads that take a caller's ChangeSet.
                persistenceService.CommitChangeSet(model.ECConnection, changeSet);

                instance = ecInst;
                return id;
            }
            // This is reached when any guard check fails, and no parameter name is given.
            throw new System.ArgumentNullException();
        }
        #endregion

        #region CreateGraphicScale
        /// <summary>
        /// Follows the same steps as CreateRamp, with the GraphicScale type, the "GraphicScale" EC
        /// class and UpdateStyleGraphicScale.
        /// </summary>
        public virtual unsafe uint CreateGraphicScale(ITGModel model, string name, Element[] elements,
                                                      Point3d origin, [MarshalAs(UnmanagedType.U1)] bool isPointCell,
                                                      out IECInstance instance, CPStyleGraphicScaleStyle graphicScaleStyle)
        {
            if ((model != null) &&
                (model.GetModelRef() != null) &&
                (elements != null))
            {
                CellElement acadElement = InteropUtilities.ComApp.CreateCellElement1(name, ref elements, ref origin, isPointCell);

                InteropUtilities.ComApp.MdlGetModelReferenceFromModelRefP((int)model.GetModelRef()).AddElement(acadElement);

                uint id = (uint)acadElement.ID;

                // Tagged and listed in the element table as the point symbol is, so the model's queries find it.
                TagElement(model, Guid.NewGuid(), Bentley.Internal.MicroStation.Elements.Element.FromElementId(id));

                TGXAttribute.WriteTypeElement(model, GraphType.GraphicScale, id);

                IECInstance ecInst = TGECHelper.CreateECInstance(model.ECConnection, model.ECSchema, "GraphicScale", model.GetModelRef(), id);

                UpdateStyleGraphicScale(ecInst, graphicScaleStyle);

                PersistenceService persistenceService = PersistenceServiceFactory.GetService();

                ChangeSet changeSet = new ChangeSet();
                changeSet.Add(ecInst, ChangeSetElementState.New);

                persistenceService.CommitChangeSet(model.ECConnection, changeSet);

                instance = ecInst;
                return id;
            }
            throw new System.ArgumentNullException();
        }
        #endregion

        #region CreatePoint(1)
        /// <summary>
        /// Adds point metadata to a cell that is already in the model, and neither adds nor tags an
        /// element. A cellID of 0 is rejected with ArgumentNullException. The instance is only
        /// queued in changeSet, so nothing is saved until the caller commits it.
        /// </summary>
        public virtual unsafe uint CreatePoint(ITGModel model, uint cellID,
                                       string pointStyle, string nameStyle,
                                       string descritionStyle, string elevationStyle,
                                       CPGraphPoint graphPoint, ChangeSet changeSet)
        {
            if ((model != null) &&
                (model.GetModelRef() != null) &&
                (cellID > 0))
            {
                TGXAttribute.WriteTypeElement(model, GraphType.Point, cellID);

                IECInstance ecInst = TGECHelper.CreateECInstance(model.ECConnection, model.ECSchema, "Point", model.GetModelRef(), cellID);

                ecInst.SetAsString("Name", graphPoint.Name);
                ecInst.SetAsString("Description", graphPoint.Description);
                // The elevation comes from the point's origin Z in invariant culture, so 812.35 is
                // stored as "812.35" even under a culture that uses comma decimals.
                ecInst.SetAsString("Elevation", graphPoint.PtOrigin.Z.ToString(CultureInfo.InvariantCulture));

                // Estilo do ponto
                ecInst.SetAsString("Style", pointStyle);

                // bool.ToString stores "True" or "False".
                ecInst.SetAsString("ShowName", graphPoint.ShowName.ToString());

                // Label displacements are scaled by 0.001, so 2500 becomes "2.5". UpdateStylePoint
                // writes a style's displacements without this scale.
                ecInst.SetAsString("NameHorizontalDisplacement",
                                  (graphPoint.NameLabelDisplacementX * 0.001).ToString(CultureInfo.InvariantCulture));

                ecInst.SetAsString("NameVerticalDisplacement",
                                  (graphPoint.NameLabelDisplacementY * 0.001).ToString(CultureInfo.InvariantCulture));

                ecInst.SetAsString("NameStyle", nameStyle);

                ecInst.SetAsString("ShowDescription", graphPoint.ShowDescription.ToString());

                ecInst.SetAsString("DescriptionHorizontalDisplacement",
                                  (graphPoint.DescriptionLabelDisplacementX * 0.001).ToString(CultureInfo.InvariantCulture));

                ecInst.SetAsString("DescriptionVerticalDisplacement",
                                  (graphPoint.DescriptionLabelDisplacementY * 0.001).ToString(CultureInfo.InvariantCulture));

                ecInst.SetAsString("DescriptionStyle", descritionStyle);

                ecInst.SetAsString("ShowElevation", graphPoint.ShowElevation.ToString());

                ecInst.SetAsString("ElevationHorizontalDisplacement",
                                  (graphPoint.ElevationLabelDisplacementX * 0.001).ToString(System.Globalization.CultureInfo.InvariantCulture));

                ecInst.SetAsString("ElevationVerticalDisplacement",
                                  (graphPoint.ElevationLabelDisplacementY * 0.001).ToString(System.Globalization.CultureInfo.InvariantCulture));

                // No culture is passed for the decimal count or separator, unlike the numeric
                // fields above.
                ecInst.SetAsString("ElevationDecimalPlaces",
                                  (graphPoint.ElevationDecimals).ToString());

                ecInst.SetAsString("ElevationSeparator",
                                  (graphPoint.ElevationSeparator).ToString());

                ecInst.SetAsString("ElevationStyle", elevationStyle);

                ecInst.SetAsString("ShowSymbol", graphPoint.ShowSymbol.ToString());

                // The symbol's Name is stored here, whereas UpdateStylePoint stores
                // pointStyle.Symbol directly.
                ecInst.SetAsString("SymbolShape", graphPoint.Symbol.Name);

                // The rotation is written from its Radian value in invariant culture.
                ecInst.SetAsString("SymbolRotation",
                                  (graphPoint.SymbolRotation.Radian).ToString(System.Globalization.CultureInfo.InvariantCulture));

                ecInst.SetAsString("SymbolScale",
                                  (graphPoint.SymbolScale).ToString(System.Globalization.CultureInfo.InvariantCulture));

                // ToArgb packs alpha, red, green and blue into one int, so opaque red is stored as
                // "-65536".
                ecInst.SetAsString("SymbolColor",
                                  (graphPoint.SymbolColor.ToArgb()).ToString());

                // changeSet is not checked. If it is null, this line throws after the type
                // attribute is already written.
                changeSet.Add(ecInst, ChangeSetElementState.New);



                // The caller's cellID is returned unchanged.
                return cellID;
            }
            throw new System.ArgumentNullException();
        }
        #endregion
        #region CreatePoint(2)
        /// <summary>
        /// Adds the elements as they are (no cell is built), tags the first one and queues a
        /// "Point" EC instance in the caller's changeSet. The ID comes from elements[0], so an
        /// empty array throws after AddElements runs.
        /// </summary>
        public virtual unsafe uint CreatePoint(ITGModel model, Element[] elements, out IECInstance instance,
                                        CPStylePointStyle pointStyle, string pointName,
                                        string pointDescription, double pointElevation,
                                        ChangeSet changeSet)
        {
            if ((model != null) &&
                (model.GetModelRef() != null) &&
                (elements != null))
            {
                // The array goes by ref to the COM AddElements call.
                InteropUtilities.ComApp.MdlGetModelReferenceFromModelRefP((int)model.GetModelRef()).AddElements(ref elements);

                uint id = (uint)elements[0].ID;

                // The symbol is tagged and listed in the element table as the factory's other elements are, so the
                // model's point queries (GetAllTgPoints, GetElementsWithConstructionData) find it.
                Bentley.Internal.MicroStation.Elements.Element symbol = System.Linq.Enumerable.FirstOrDefault(model.GetModelReference().Elements, e => (uint)e.ElementId == id);
                if (symbol != null)
                    TagElement(model, Guid.NewGuid(), symbol);

                TGXAttribute.WriteTypeElement(model, GraphType.Point, id);

                IECInstance ecInst = TGECHelper.CreateECInstance(model.ECConnection, model.ECSchema, "Point", model.GetModelRef(), id);

                ecInst.SetAsString("Name", pointName);
                ecInst.SetAsString("Description", pointDescription);
                ecInst.SetAsString("Elevation", pointElevation.ToString(System.Globalization.CultureInfo.InvariantCulture));

                // Style properties are written after the name, description and elevation, and they
                // do not overwrite those three.
                UpdateStylePoint(ecInst, pointStyle);

                changeSet.Add(ecInst, ChangeSetElementState.New);

                instance = ecInst;
                return id;
            }

            throw new System.ArgumentNullException();
        }

        /// <summary>
        /// Wraps the changeSet overload with its own change set and commits it before returning.
        /// </summary>
        public virtual uint CreatePoint(ITGModel model, Element[] elements, out IECInstance instance,
                                       CPStylePointStyle pointStyle, string pointName,
                                       string pointDescription, double pointElevation)
        {
            PersistenceService persistenceService = PersistenceServiceFactory.GetService();

            ChangeSet changeSet = new ChangeSet();

            // A null model throws ArgumentNullException from the inner call, so the commit below
            // runs only after a successful create.
            uint result = CreatePoint(model, elements, out instance, pointStyle, pointName, pointDescription, pointElevation, changeSet);

            // CommittingECChanges is true only while this commit runs, and it is reset right
            // after.
            TGApplicationBase.Instance.CommittingECChanges = true;
            persistenceService.CommitChangeSet(model.ECConnection, changeSet);
            TGApplicationBase.Instance.CommittingECChanges = false;

            return result;
        }
        #endregion
        #region CreateParcel
        /// <summary>
        /// Builds, adds, tags and commits a parcel cell whose "Parcel" instance carries only a
        /// Name. It then fills idList with the cell's sub-element IDs. idList must be a list the
        /// caller has allocated, and its old contents are replaced.
        /// </summary>
        public virtual unsafe uint CreateParcel(ITGModel model, string name, Element[] elements,
                                        Point3d origin, [MarshalAs(UnmanagedType.U1)] bool isPointCell,
                                        out IECInstance instance, [Out] List<ulong> idList,
                                        string namePropertyValue)
        {
            if ((model != null) &&
                (model.GetModelRef() != null) &&
                (elements != null))
            {
                CellElement acadElement = InteropUtilities.ComApp.CreateCellElement1(name, ref elements, ref origin, isPointCell);

                InteropUtilities.ComApp.MdlGetModelReferenceFromModelRefP((int)model.GetModelRef()).AddElement(acadElement);

                uint id = (uint)acadElement.ID;

                // Tagged and listed in the element table as the point symbol is, so the model's GetParcel finds it.
                TagElement(model, Guid.NewGuid(), Bentley.Internal.MicroStation.Elements.Element.FromElementId(id));

                TGXAttribute.WriteTypeElement(model, GraphType.Parcel, id);

                IECInstance ecInst = TGECHelper.CreateECInstance(model.ECConnection, model.ECSchema, "Parcel", model.GetModelRef(), id);

                ecInst.SetAsString("Name", namePropertyValue);

                PersistenceService persistenceService = PersistenceServiceFactory.GetService();

                ChangeSet changeSet = new ChangeSet();
                changeSet.Add(ecInst, ChangeSetElementState.New);

                persistenceService.CommitChangeSet(model.ECConnection, changeSet);

                instance = ecInst;

                // The sub-elements are read from the in-memory cell after the commit, in the order
                // the enumerator returns them.
                ElementEnumerator subElementIDIter = acadElement.GetSubElements();

                // The list is cleared first, so a reused list holds only this parcel's IDs.
                idList.Clear();
                while (subElementIDIter.MoveNext())
                {
                    Element item = subElementIDIter.Current;
                    idList.Add((ulong)item.ID);
                }
                return id;
            }
            throw new System.ArgumentNullException();
        }
        #endregion
        #region CreateLot
        /// <summary>
        /// Builds and adds a lot cell and commits a "Lot" EC instance with name, area, perimeter
        /// and block. Unlike the other cell methods, it does not call TagElement.
        /// </summary>
        public virtual unsafe uint CreateLot(ITGModel model, string name, Element[] elements,
                                     Point3d origin, [MarshalAs(UnmanagedType.U1)] bool isPointCell,
                                      out IECInstance instance, string namePropertyValue,
                                      string areaPropertyValue, string perimeterPropertyValue,
                                      string blockPropertyValue)
        {
            if ((model != null) &&
                (model.GetModelRef() != null) &&
                (elements != null))
            {
                CellElement acadElement = InteropUtilities.ComApp.CreateCellElement1(name, ref elements, ref origin, isPointCell);

                InteropUtilities.ComApp.MdlGetModelReferenceFromModelRefP((int)model.GetModelRef()).AddElement(acadElement);

                uint id = (uint)acadElement.ID;

                TGXAttribute.WriteTypeElement(model, GraphType.Lot, id);

                IECInstance ecInst = TGECHelper.CreateECInstance(model.ECConnection, model.ECSchema, "Lot", model.GetModelRef(), id);

                ecInst.SetAsString("Name", namePropertyValue);
                // If the area and perimeter strings are equal, including both null, the method
                // returns 0 and a null instance; for example, area "40" with perimeter "40". The
                // cell and its type attribute are already in the model and stay there, while the
                // EC instance is never committed.
                if (areaPropertyValue == perimeterPropertyValue)
                {
                    instance = null;
                    return 0;
                }
                else
                {
                    // The values are stored exactly as the caller's strings, with no parsing or
                    // formatting.
                    ecInst.SetAsString("Perimeter", perimeterPropertyValue);

                    ecInst.SetAsString("Area", areaPropertyValue);

                    ecInst.SetAsString("Block", blockPropertyValue);

                    PersistenceService persistenceService = PersistenceServiceFactory.GetService();

                    ChangeSet changeSet = new ChangeSet();
                    changeSet.Add(ecInst, ChangeSetElementState.New);

                    persistenceService.CommitChangeSet(model.ECConnection, changeSet);

                    instance = ecInst;
                    return id;
                }
            }
            throw new System.ArgumentNullException();
        }

        #endregion
        #region Update metodos
        #region UpdateCellTable
        /// <summary>
        /// Appends each element to the cell in array order. An empty array does nothing and a null
        /// array throws, but cell itself is not checked.
        /// </summary>
        public virtual void UpdateCellTable(Element[] elements, CellElement cell)
        {
            if (elements == null)
                throw new System.ArgumentNullException();

            for (int i = 0; i < elements.Length; i++)
                cell.AppendToCellOfCurrentElement(elements[i]);
        }
        #endregion
        #region UpdateCellGraphicScale
        /// <summary>
        /// This has the same body and rules as UpdateCellTable.
        /// </summary>
        public virtual void UpdateCellGraphicScale(Element[] elements, CellElement cell)
        {
            if (elements == null)
                throw new System.ArgumentNullException();

            for (int i = 0; i < elements.Length; i++)
                cell.AppendToCellOfCurrentElement(elements[i]);
        }
        #endregion
        #region UpdateCellSheet
        /// <summary>
        /// This has the same body and rules as UpdateCellTable.
        /// </summary>
        public virtual void UpdateCellSheet(Element[] elements, CellElement cell)
        {
            if (elements == null)
                throw new System.ArgumentNullException();

            for (int i = 0; i < elements.Length; i++)
                cell.AppendToCellOfCurrentElement(elements[i]);
        }
        #endregion
        #region UpdateCellRamp
        /// <summary>
        /// This has the same body and rules as UpdateCellTable.
        /// </summary>
        public virtual void UpdateCellRamp(Element[] elements, CellElement cell)
        {
            if (elements == null)
                throw new System.ArgumentNullException();

            for (int i = 0; i < elements.Length; i++)
                cell.AppendToCellOfCurrentElement(elements[i]);
        }
        #endregion
        #region UpdateCellParcel
        /// <summary>
        /// This has the same body and rules as UpdateCellTable.
        /// </summary>
        public virtual void UpdateCellParcel(Element[] elements, CellElement cell)
        {
            if (elements == null)
                throw new System.ArgumentNullException();

            for (int i = 0; i < elements.Length; i++)
                cell.AppendToCellOfCurrentElement(elements[i]);
        }
        #endregion
        #region UpdateCellLot
        /// <summary>
        /// This has the same body and rules as UpdateCellTable.
        /// </summary>
        public virtual void UpdateCellLot(Element[] elements, CellElement cell)
        {
            if (elements == null)
                throw new System.ArgumentNullException();

            for (int i = 0; i < elements.Length; i++)
                cell.AppendToCellOfCurrentElement(elements[i]);
        }
        #endregion
        #region UpdateStylePoint
        /// <summary>
        /// Atualiza o estilo de ponto de um ponto
        /// </summary>
        public virtual void UpdateStylePoint(IECInstance ecInst, CPStylePointStyle pointStyle)
        {
            // Every call overwrites the same property names CreatePoint(1) writes, so the last
            // writer wins.
            ecInst.SetAsString("Style", pointStyle.Name);

            ecInst.SetAsString("ShowName", pointStyle.ShowNameLabel.ToString());

            // Displacements are written as the style holds them, with no 0.001 scale.
            ecInst.SetAsString("NameHorizontalDisplacement",
                              pointStyle.NameLabelDisplacementX.ToString(System.Globalization.CultureInfo.InvariantCulture));

            ecInst.SetAsString("NameVerticalDisplacement",
                              pointStyle.NameLabelDisplacementY.ToString(System.Globalization.CultureInfo.InvariantCulture));

            ecInst.SetAsString("NameStyle", pointStyle.NameLabelTextStyleName);

            ecInst.SetAsString("ShowDescription", pointStyle.ShowDescriptionLabel.ToString());

            ecInst.SetAsString("DescriptionHorizontalDisplacement",
                              pointStyle.DescriptionLabelDisplacementX.ToString(System.Globalization.CultureInfo.InvariantCulture));

            ecInst.SetAsString("DescriptionVerticalDisplacement",
                              pointStyle.DescriptionLabelDisplacementY.ToString(System.Globalization.CultureInfo.InvariantCulture));

            ecInst.SetAsString("DescriptionStyle", pointStyle.DescriptionLabelTextStyleName);

            ecInst.SetAsString("ShowElevation", pointStyle.ShowElevationLabel.ToString());

            ecInst.SetAsString("ElevationHorizontalDisplacement",
                              pointStyle.ElevationLabelDisplacementX.ToString(System.Globalization.CultureInfo.InvariantCulture));

            ecInst.SetAsString("ElevationVerticalDisplacement",
                              pointStyle.ElevationLabelDisplacementY.ToString(System.Globalization.CultureInfo.InvariantCulture));

            // The decimal count and separator are written with no culture, as in CreatePoint(1).
            ecInst.SetAsString("ElevationDecimalPlaces",
                              pointStyle.ElevationDecimals.ToString());

            ecInst.SetAsString("ElevationSeparator",
                              pointStyle.ElevationSeparator.ToString());

            ecInst.SetAsString("ElevationStyle", pointStyle.ElevationLabelTextStyleName);

            ecInst.SetAsString("ShowSymbol", pointStyle.ShowSymbol.ToString());

            ecInst.SetAsString("SymbolShape", pointStyle.Symbol);

            ecInst.SetAsString("SymbolRotation",
                              pointStyle.SymbolRotation.ToString(System.Globalization.CultureInfo.InvariantCulture));

            ecInst.SetAsString("SymbolScale",
                              pointStyle.SymbolScale.ToString(System.Globalization.CultureInfo.InvariantCulture));

            // ToArgb gives a signed int, so opaque colors are stored as negative numbers.
            ecInst.SetAsString("SymbolColor",
                              pointStyle.SymbolColor.ToArgb().ToString());

        }
        #endregion
        #region UpdateStyleSheet
        /// <summary>
        /// Writes a sheet style's settings into the instance as strings.
        /// </summary>
        public virtual void UpdateStyleSheet(IECInstance ecInst, CPStyleSheetStyle sheetStyle)
        {
            ecInst.SetAsString("Style", sheetStyle.Name);

            // The mesh type is stored as the label from GetMeshtypeString so that GetMeshType can
            // read it back.
            ecInst.SetAsString("MeshType", GetMeshtypeString(sheetStyle.MeshType));

            ecInst.SetAsString("ShowMesh", sheetStyle.ShowMesh.ToString());

            // The cross size uses invariant culture, so 0.5 is stored as "0.5".
            ecInst.SetAsString("MeshCrossSize",
                              sheetStyle.MeshCrossSize.ToString(System.Globalization.CultureInfo.InvariantCulture));

            ecInst.SetAsString("HorizontalLabel", sheetStyle.HorizontalLabel);

            ecInst.SetAsString("VerticalLabel", sheetStyle.VerticalLabel);

            // Each of the four side flags is stored as "True" or "False".
            ecInst.SetAsString("ShowTop",
                              sheetStyle.ShowTop.ToString());

            ecInst.SetAsString("ShowBottom",
                              sheetStyle.ShowBottom.ToString());

            ecInst.SetAsString("ShowLeft",
                              sheetStyle.ShowLeft.ToString());

            ecInst.SetAsString("ShowRight",
                              sheetStyle.ShowRight.ToString());

            // The line template and text style are stored by name.
            ecInst.SetAsString("LineTemplate", sheetStyle.LineElementTemplate);

            ecInst.SetAsString("TextStyle", sheetStyle.LabelTextStyleName);

        }
        #endregion
        #region UpdateStyleRamp
        public virtual void UpdateStyleRamp(IECInstance ecInst, CPStyleRampStyle rampStyle)
        {
            ecInst.SetAsString("Style", rampStyle.Name);

            // The stored "Type" string must stay parseable by GetRampType, which treats any string
            // other than "Pé" as Head.
            if (rampStyle.RampType == RampType.Head)
            {
                ecInst.SetAsString("Type", GetRampTypeString(GeomRampType.Head));
            }
            else
            {
                // Any other style is written as the Foot label. GetRampTypeString maps Foot to
                // "Pé", and GetRampType reads "Pé" back as Foot.
                ecInst.SetAsString("Type", GetRampTypeString(GeomRampType.Foot));
            }

            // Distance is stored under the property name "Space".
            ecInst.SetAsString("Space",
                              rampStyle.Distance.ToString(System.Globalization.CultureInfo.InvariantCulture));

            // Trace percents use invariant culture, so 12.5 is stored as "12.5".
            ecInst.SetAsString("MajorLine",
                              rampStyle.MajorTracePercent.ToString(System.Globalization.CultureInfo.InvariantCulture));

            ecInst.SetAsString("MinorLine",
                              rampStyle.MinorTracePercent.ToString(System.Globalization.CultureInfo.InvariantCulture));

            ecInst.SetAsString("LineTemplate", rampStyle.LineTemplateName);
        }
        #endregion
        #region UpdateStyleTable
        /// <summary>
        /// Writes a table style's settings into the instance, with the margins as invariant-culture
        /// numbers and the flags as "True" or "False".
        /// </summary>
        public virtual void UpdateStyleTable(IECInstance ecInst, CPStyleTableStyle tableStyle)
        {
            ecInst.SetAsString("Style", tableStyle.Name);

            ecInst.SetAsString("ShowColumnTitle",
                              tableStyle.ShowColumnTitle.ToString());

            ecInst.SetAsString("ShowGrid",
                              tableStyle.ShowGrid.ToString());

            ecInst.SetAsString("TopMargin",
                              tableStyle.TopMargin.ToString(System.Globalization.CultureInfo.InvariantCulture));

            ecInst.SetAsString("BottomMargin",
                              tableStyle.BottomMargin.ToString(System.Globalization.CultureInfo.InvariantCulture));

            ecInst.SetAsString("LeftMargin",
                              tableStyle.LeftMargin.ToString(System.Globalization.CultureInfo.InvariantCulture));

            ecInst.SetAsString("RightMargin",
                              tableStyle.RightMargin.ToString(System.Globalization.CultureInfo.InvariantCulture));

            ecInst.SetAsString("LineTemplate", tableStyle.LineElementTemplate);

            ecInst.SetAsString("TextStyle", tableStyle.LabelTextStyleName);
        }
        #endregion
        #region UpdateStyleGraphicScale
        /// <summary>
        /// Writes the graphic scale style, with FillColor as a signed ARGB int and Width and Height
        /// as invariant-culture numbers.
        /// </summary>
        public virtual void UpdateStyleGraphicScale(IECInstance ecInst, CPStyleGraphicScaleStyle graphicScaleStyle)
        {
            ecInst.SetAsString("Style", graphicScaleStyle.Name);

            ecInst.SetAsString("FillColor",
                              (graphicScaleStyle.FillColor.ToArgb()).ToString());

            ecInst.SetAsString("Width",
                              graphicScaleStyle.Width.ToString(System.Globalization.CultureInfo.InvariantCulture));

            ecInst.SetAsString("Height",
                              graphicScaleStyle.Height.ToString(System.Globalization.CultureInfo.InvariantCulture));

            ecInst.SetAsString("LineTemplate", graphicScaleStyle.LineElementTemplate);

            ecInst.SetAsString("TextStyle", graphicScaleStyle.LabelTextStyleName);
        }
        #endregion
        #endregion
        #region CreateDtmInElement
        /// <summary>
        /// Cria um Civil DTM, e armazena DTM em uma model de elemento MicroStation 
        /// </summary>
        /// <param name="model">Model para armazenar o DTM</param>
        /// <returns>Civil DTM</returns>
        public virtual Bentley.Civil.DTM.DTM CreateDtmInElement(ITGModel model)
        {
            // Returns the new DTM even when CreateFromDtm returns null for a missing model ref,
            // and the DTMElement it returns is discarded. A 2D model lets the ArgumentException
            // through, and a null model throws when GetModelRef is called.
            Bentley.Civil.DTM.DTM dtm = null;

            dtm = new Bentley.Civil.DTM.DTM();
            CreateFromDtm(ref dtm, model);
            return dtm;
        }
        #endregion
        #region CreateFromDtm
        /// <summary>
        /// Checks in order: a null model ref returns null without throwing, a 2D model throws
        /// ArgumentException, and a 3D model goes on to createFromDtmInternal.
        /// </summary>
        public virtual unsafe DTMElement CreateFromDtm(ref Bentley.Civil.DTM.DTM dtm, ITGModel model)
        {
            Bentley.Ustn.DgnModelRef* mr = model.GetModelRef();

            if (mr == null)
                return null;

            // A nonzero result from mdlModelRef_is3D counts as 3D.
            if (Module1.mdlModelRef_is3D(mr) != 0)
                return this.createFromDtmInternal(ref dtm, mr);
            else
                throw new ArgumentException("model must be a 3d model.");

        }
        #endregion
        #region GetDtmScaleFactor
        /// <summary>
        /// Turns a managed ModelReference into its native DgnModelRef pointer and hands it to the
        /// pointer overload with the same units.
        /// </summary>
        public virtual unsafe double GetDtmScaleFactor(Bentley.Internal.MicroStation.ModelReference modelRef, FileUnits units)
        {
            if (modelRef == null)
                throw new ArgumentNullException(nameof(modelRef) + " cannot be null");

            return this.GetDtmScaleFactor((Bentley.Ustn.DgnModelRef*)modelRef.DgnModelRefPtr, units);
        }
        #endregion
        #region GetMeshtypeString
        /// <summary>
        /// Lines and Cross get their own labels, and Border or any other value gets "Borda". The
        /// labels must match GetMeshType exactly.
        /// </summary>
        public virtual string GetMeshtypeString(SheetMeshType meshType)
        {
            if (meshType == SheetMeshType.Lines)
                return "Linhas";
            else if (meshType == SheetMeshType.Cross)
                return "Cruzeta";
            else
                return "Borda";
        }
        #endregion
        #region GetMeshType
        /// <summary>
        /// Anything other than the two known strings, including null, comes back as Border.
        /// </summary>
        public virtual SheetMeshType GetMeshType(string meshStr)
        {
            // String == is case sensitive, so "linhas" falls through to Border.
            if (meshStr == "Linhas")
                return SheetMeshType.Lines;
            else if (meshStr == "Cruzeta")
                return SheetMeshType.Cross;
            else
                return SheetMeshType.Border;
        }
        #endregion
        #region GetRampTypeString
        /// <summary>
        /// Only Foot maps to "Pé", and every other value maps to "Crista". GetRampType is the
        /// inverse, so the two strings must change together.
        /// </summary>
        public virtual string GetRampTypeString(GeomRampType rampType)
        {
            // This is the label that UpdateStyleRamp writes and GetRampType reads back.
            if (rampType == GeomRampType.Foot)
                return "Pé";
            return "Crista";
        }
        #endregion
        #region GetRampType
        /// <summary>
        /// Any unrecognised string, including null or empty, falls back to Head.
        /// </summary>
        public virtual GeomRampType GetRampType(string rampTypeStr)
        {
            // The match is exact, so "Pe" without the accent, or "pé" in lower case, is read as
            // Head.
            if (rampTypeStr == "Pé")
                return GeomRampType.Foot;
            else
                return GeomRampType.Head;
        }
        #endregion
        #region ConvertTextAlignment
        /// <summary>
        /// Maps the nine named alignments to fixed ints, for example TopLeft to 2 and MiddleCenter
        /// to 6. Any other value gives -1, which callers must handle before using the result as an
        /// alignment code.
        /// </summary>
        public virtual int ConvertTextAlignment(TextAlignment alignment)
        {
            switch (alignment)
            {
                case TextAlignment.TopLeft:
                    return 2;
                case TextAlignment.BottomLeft:
                    return 14;
                case TextAlignment.MiddleLeft:
                    return 8;
                case TextAlignment.TopCenter:
                    return 0;
                case TextAlignment.BottomCenter:
                    return 12;
                case TextAlignment.MiddleCenter:
                    return 6;
                case TextAlignment.TopRight:
                    return 1;
                case TextAlignment.BottomRight:
                    return 13;
                case TextAlignment.MiddleRight:
                    return 7;
                default:
                    return -1;
            }

        }
        #endregion
        #endregion

        #region ITGElementFactory - Auxiliares
        #region Private methods/izers
        /// <summary>
        /// Writes the element through AddElementInternal and records the result under guid in the
        /// model's element table. The result is returned unchanged.
        /// </summary>
        protected unsafe int AddElement(ITGModel model, Guid guid, msElementUnion* elem)
        {
            Bentley.Ustn.DgnModelRef* pModel = model.GetModelRef();
            // Only a positive result is recorded as an element ID. Zero or a negative value skips
            // the table.
            int elemAdded = AddElementInternal(pModel, guid, elem);
            if (elemAdded > 0)
            {
                // model must be a TGModel, or this cast throws after the element is already added.
                // A null table is skipped without error.
                var elementTable = ((TGModel)model).ElementTable;
                if (elementTable != null)
                {
                    // One guid can own several IDs, and each later call adds another to its list.
                    if (!elementTable.ContainsKey(guid))
                    {
                        elementTable.Add(guid, new List<ulong>());
                    }
                    elementTable[guid].Add((ulong)elemAdded);
                }
            }
            return elemAdded;
        }
        /// <summary>
        /// The getter writes into the struct it is given and hands back the same pointer, so it can
        /// be used inline. The IndexerName attribute sets the name the indexer is exposed under.
        /// </summary>
        [IndexerName("ElementGuidHandlerId")]
        protected unsafe Ustn.Element.XAttributeHandlerId* this[Ustn.Element.XAttributeHandlerId* elementGuid]
        {
            get
            {
                *(int*)elementGuid = 0x59290003;
                return elementGuid;
            }
        }
        /// <summary>
        /// Applies the factory's current override fields to one native element. Both the flags and
        /// the values are passed, whatever the flag states.
        /// </summary>
        protected unsafe void UpdateElementProperties(msElementUnion* elem)
        {
            // For type 17 the text style pair is passed where the line style pair goes for every
            // other type, so a line style override never reaches such elements.
            if (Module1.mdlElement_getType(elem) == 17)
            {
                Module1.UpdateElementProperties(elem,
                                                _colorOverride, _rawColor,
                                                _levelOverride, _levelId,
                                                _textStyleOverride, _styleId,
                                                _isConstruction,
                                                _lineWeightOverride, _lineWeight);
            }
            else
            {
                Module1.UpdateElementProperties(elem,
                                                _colorOverride, _rawColor,
                                                _levelOverride, _levelId,
                                                _lineStyleOverride, _lineStyleId,
                                                _isConstruction,
                                                _lineWeightOverride, _lineWeight);
            }
        }
        #endregion
        #endregion
    }
}
