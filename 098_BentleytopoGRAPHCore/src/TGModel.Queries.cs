using System;
using System.Collections.Generic;
using System.Linq;
using Bentley.DTM.Element;
using Bentley.Geometry;
using Bentley.Internal.MicroStation;
using Bentley.Ustn;
using TortaTix.Point;
using HostElement = Bentley.Internal.MicroStation.Elements.Element;
using HostXAttribute = Bentley.Internal.MicroStation.Elements.XAttribute;

namespace Bentley.topoGRAPH.Core
{
    /// <summary>
    /// The model's reference to the host model, its stored type, and its element queries.
    /// </summary>
    public partial class TGModel
    {
        /// <summary>XAttribute handler id of the model type stored on a model.</summary>
        internal static unsafe uint ModelHandlerId
        {
            get
            {
                Bentley.Ustn.Element.XAttributeHandlerId id;
                return *(uint*)get_ModelHandlerId(&id);
            }
        }

        /// <summary>
        /// The cached host model ref; null until CacheModelRef.
        /// </summary>
        public virtual unsafe DgnModelRef* GetModelRef()
        {
            return _modelRef;
        }

        /// <summary>
        /// The host model the cached model ref is the handle of; null when none is cached.
        /// </summary>
        public virtual unsafe ModelReference GetModelReference()
        {
            return _modelRef == null ? null : ModelReference.FromHandle((IntPtr)_modelRef);
        }

        public virtual unsafe void ReleaseCachedModelRef()
        {
            CacheModelRef(null);
        }

        /// <summary>
        /// Renames the model and its host model; 0 on success, -1 for an empty name.
        /// </summary>
        public virtual int SetName(string newName)
        {
            if (string.IsNullOrEmpty(newName))
                return -1;
            _name = newName;
            ModelReference model = GetModelReference();
            if (model != null)
                model.Name = newName;
            return 0;
        }

        /// <summary>
        /// The type stored on the host model; null when none is stored or there is no model.
        /// </summary>
        internal static topoGRAPH_MODELTYPE? StoredModelType(ModelReference model)
        {
            HostXAttribute stored = model == null ? null : model.XAttributes.FirstOrDefault(x => x.HandlerId == ModelHandlerId);
            return stored == null ? null : (topoGRAPH_MODELTYPE)BitConverter.ToInt32(stored.ReadRawData(), 0);
        }

        /// <summary>
        /// The type stored on the host model; NullType when none is stored or no model is cached.
        /// </summary>
        protected virtual topoGRAPH_MODELTYPE getModelType()
        {
            return StoredModelType(GetModelReference()) ?? topoGRAPH_MODELTYPE.NullType;
        }

        /// <summary>
        /// Stores the type on the host model, replacing the one stored before.
        /// </summary>
        protected virtual void setModelType(topoGRAPH_MODELTYPE value)
        {
            _modelType = value;
            ModelReference model = GetModelReference();
            if (model == null)
                return;
            foreach (HostXAttribute stored in model.XAttributes.Where(x => x.HandlerId == ModelHandlerId).ToList())
                model.XAttributes.Remove(stored);
            model.XAttributes.Add(new HostXAttribute(ModelHandlerId, 0, BitConverter.GetBytes((int)value)));
        }

        /// <summary>
        /// Opens the EC connection to the cached host model (the DGN repository, without its references); no
        /// connection without a cached model.
        /// </summary>
        protected virtual unsafe void openEcConnection()
        {
            if (_modelRef == null || ECConnection != null)
                return;
            Bentley.DGNECPlugin.DgnECConnectionOptions options = new Bentley.DGNECPlugin.DgnECConnectionOptions();
            options.ReferenceModelScope = Bentley.DGNECPlugin.ReferenceModelScopeOptions.None;
            Bentley.EC.Persistence.IExtendedParameters parameters = Bentley.EC.Persistence.ExtendedParameters.Create();
            parameters.Add(Bentley.DGNECPlugin.DgnECPersistence.ConnectionExtendedParameterKey_DgnModelRefP_as_IntPtr, (IntPtr)_modelRef);
            ECConnection = Bentley.ECSystem.Repository.RepositoryConnectionServiceFactory.GetService().Open(Bentley.ECSystem.Session.SessionManager.CreateSession(),
                Bentley.DGNECPlugin.DgnECPersistence.PluginID, Bentley.DGNECPlugin.DgnECPersistence.ConnectionLocation_DgnModelRefP_as_IntPtr, options.ConnectionInfoObject, parameters);
        }

        #region ITGElements

        /// <summary>
        /// The guid the element is recorded under; Guid.Empty when it is in none.
        /// </summary>
        public virtual Guid Guid(int elementId)
        {
            foreach (KeyValuePair<Guid, List<ulong>> entry in _elementTable)
                if (entry.Value.Contains((ulong)elementId))
                    return entry.Key;
            return System.Guid.Empty;
        }

        /// <summary>
        /// Deletes the element from the host model and the element table; false when the model holds no such element.
        /// </summary>
        public virtual bool Delete(ulong id)
        {
            ModelReference model = GetModelReference();
            HostElement element = model == null ? null : model.Elements.FirstOrDefault(e => (ulong)e.ElementId == id);
            if (element == null)
                return false;
            model.Elements.Remove(element);
            foreach (Guid guid in _elementTable.Keys.ToList())
            {
                _elementTable[guid].Remove(id);
                if (_elementTable[guid].Count == 0)
                    _elementTable.Remove(guid);
            }
            return true;
        }

        /// <summary>
        /// Deletes every element recorded under the guid; false when the guid is unknown.
        /// </summary>
        public virtual bool Delete(Guid guid)
        {
            if (!_elementTable.ContainsKey(guid))
                return false;
            foreach (ulong id in _elementTable[guid].ToList())
                Delete(id);
            _elementTable.Remove(guid);
            return true;
        }

        public virtual DTMElementIterator GetDTMIterator()
        {
            return new DTMElementIterator(GetModelReference());
        }

        /// <summary>
        /// The TG point nearest the point (master units) within the tolerance; -1 when there is none.
        /// </summary>
        public virtual int GetClosestPointElement(CPPoint3D point, double searchTol)
        {
            ModelReference model = GetModelReference();
            if (model == null)
                return -1;
            int closest = -1;
            double best = searchTol;
            foreach (ulong id in GetAllTgPoints())
            {
                HostElement element = model.Elements.FirstOrDefault(e => (ulong)e.ElementId == id);
                if (element == null || element.Points.Count == 0)
                    continue;
                DPoint3d origin = element.Points[0];
                double dx = origin.X / model.UorPerMaster - point.X, dy = origin.Y / model.UorPerMaster - point.Y;
                double distance = Math.Sqrt(dx * dx + dy * dy);
                if (distance <= best)
                {
                    best = distance;
                    closest = (int)id;
                }
            }
            return closest;
        }

        public virtual List<ulong> GetAllSheets()
        {
            return GetElementsWithConstructionData(topoGRAPH_CONSTRUCTIONDATATYPE.Sheet);
        }

        /// <summary>
        /// The elements of the element table whose construction data is of the type, in table order.
        /// </summary>
        public virtual List<ulong> GetElementsWithConstructionData(topoGRAPH_CONSTRUCTIONDATATYPE dataType)
        {
            return GetAllTgElements().Where(id => TGXAttribute.ReadConstructionDataType(this, id) == dataType).ToList();
        }

        public virtual List<ulong> GetAllTgPoints()
        {
            return GetElementsWithConstructionData(topoGRAPH_CONSTRUCTIONDATATYPE.Point);
        }

        /// <summary>
        /// Every element recorded in the element table, in table order.
        /// </summary>
        public virtual List<ulong> GetAllTgElements()
        {
            return _elementTable.Values.SelectMany(ids => ids).ToList();
        }

        public virtual List<ulong> GetAllTgLots()
        {
            return GetElementsWithConstructionData(topoGRAPH_CONSTRUCTIONDATATYPE.Lot);
        }

        /// <summary>
        /// The model's parcel; 0 when it has none.
        /// </summary>
        public virtual ulong GetParcel()
        {
            return GetElementsWithConstructionData(topoGRAPH_CONSTRUCTIONDATATYPE.Parcel).FirstOrDefault();
        }

        /// <summary>
        /// The model's elements marked as terrain lines of the type.
        /// </summary>
        public virtual List<ulong> GetDTMLines(topoGRAPH_DTMLINETYPE dtmLineType)
        {
            List<ulong> lines = new List<ulong>();
            ModelReference model = GetModelReference();
            if (model == null)
                return lines;
            foreach (HostElement element in model.Elements.ToList())
            {
                topoGRAPH_DTMLINETYPE lineType = dtmLineType;
                if (TGXAttribute.ReadDTMLineType(this, (ulong)element.ElementId, ref lineType) && lineType == dtmLineType)
                    lines.Add((ulong)element.ElementId);
            }
            return lines;
        }

        /// <summary>
        /// The smallest loop of connected open linear elements (an end meets the next within the closure tolerance,
        /// master units) or the smallest closed element that encloses the point. Cells and closed elements are not
        /// joined into loops (FloodCommandFilter). The result is kept as the current flood list.
        /// </summary>
        public virtual List<ulong> GetFloodFillElements(CPPoint3D point, double closureTolerance)
        {
            ClearFloodList();
            ModelReference model = GetModelReference();
            if (model == null)
                return new List<ulong>();
            double scale = model.UorPerMaster;
            List<Edge> edges = new List<Edge>();
            List<ulong> best = null;
            double bestArea = double.MaxValue;
            foreach (HostElement element in model.Elements)
            {
                if (element.Type == HostElement.ElementType.CellHeader || element.Points.Count < 2)
                    continue;
                List<DPoint3d> points = element.Points.Select(p => new DPoint3d(p.X / scale, p.Y / scale, 0)).ToList();
                if (Distance(points[0], points[points.Count - 1]) <= closureTolerance || element.Type == HostElement.ElementType.SHAPE)
                {
                    double area = Math.Abs(Area(points));
                    if (Contains(points, point) && area < bestArea)
                    {
                        bestArea = area;
                        best = new List<ulong> { (ulong)element.ElementId };
                    }
                    continue;
                }
                edges.Add(new Edge { Id = (ulong)element.ElementId, Points = points });
            }
            // Walks every chain of edges that starts and ends at the same place, passing each junction once.
            for (int first = 0; first < edges.Count; first++)
                Walk(edges, first, new List<int> { first }, new List<DPoint3d>(edges[first].Points), new List<DPoint3d> { edges[first].Points.Last() }, point, closureTolerance, ref best, ref bestArea);
            if (best != null)
                foreach (ulong id in best)
                    AddToFloodList(id);
            return best ?? new List<ulong>();
        }

        private class Edge
        {
            public ulong Id;
            public List<DPoint3d> Points;
        }

        private static void Walk(List<Edge> edges, int first, List<int> used, List<DPoint3d> path, List<DPoint3d> junctions, CPPoint3D point, double tolerance, ref List<ulong> best, ref double bestArea)
        {
            DPoint3d end = path[path.Count - 1];
            if (used.Count > 1 && Distance(end, path[0]) <= tolerance)
            {
                double area = Math.Abs(Area(path));
                if (Contains(path, point) && area < bestArea)
                {
                    bestArea = area;
                    best = used.Select(i => edges[i].Id).ToList();
                }
                return;
            }
            for (int next = first + 1; next < edges.Count; next++)
            {
                if (used.Contains(next))
                    continue;
                List<DPoint3d> points = edges[next].Points;
                if (Distance(points[0], end) <= tolerance)
                    points = points.ToList();
                else if (Distance(points[points.Count - 1], end) <= tolerance)
                    points = Enumerable.Reverse(points).ToList();
                else
                    continue;
                DPoint3d far = points[points.Count - 1];
                if (Distance(far, path[0]) > tolerance && junctions.Any(j => Distance(j, far) <= tolerance))
                    continue;
                used.Add(next);
                junctions.Add(far);
                int count = path.Count;
                path.AddRange(points.Skip(1));
                Walk(edges, first, used, path, junctions, point, tolerance, ref best, ref bestArea);
                path.RemoveRange(count, path.Count - count);
                junctions.RemoveAt(junctions.Count - 1);
                used.RemoveAt(used.Count - 1);
            }
        }

        private static double Distance(DPoint3d a, DPoint3d b)
        {
            return Math.Sqrt((a.X - b.X) * (a.X - b.X) + (a.Y - b.Y) * (a.Y - b.Y));
        }

        private static double Area(List<DPoint3d> polygon)
        {
            double area = 0;
            for (int i = 0, j = polygon.Count - 1; i < polygon.Count; j = i++)
                area += (polygon[j].X * polygon[i].Y) - (polygon[i].X * polygon[j].Y);
            return area / 2;
        }

        private static bool Contains(List<DPoint3d> polygon, CPPoint3D point)
        {
            bool inside = false;
            for (int i = 0, j = polygon.Count - 1; i < polygon.Count; j = i++)
                if ((polygon[i].Y > point.Y) != (polygon[j].Y > point.Y)
                    && point.X < (polygon[j].X - polygon[i].X) * (point.Y - polygon[i].Y) / (polygon[j].Y - polygon[i].Y) + polygon[i].X)
                    inside = !inside;
            return inside;
        }

        #endregion ITGElements
    }
}
