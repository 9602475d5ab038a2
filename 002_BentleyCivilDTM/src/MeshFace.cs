/*
 * Exposes the triangle faces of a native mesh and derives the mesh's distinct edges. Faces hold
 * 1-based point indices, and GetCoordinates subtracts one before calling Mesh.GetPoint. On the
 * first EdgeCount or GetEdge call, Mesh walks each face's three sides. It files every edge under
 * its smaller index so that edges shared by two faces are kept once, then flattens the lists into
 * an array. Dispose on Mesh and Edges ends in Release.
 */
using System;
using Bentley.DTM;
using Bentley.Geometry;

namespace Bentley.Civil.DTM
    {
    /// <summary>
    /// This class describes DTM mesh face
    /// </summary>
    public class MeshFace : IDisposable
        {
        /// <summary>
        /// Get the coordinates
        /// </summary>
        /// <param name="index">0-based index</param>
        public DPoint3d GetCoordinates (int index)
            {
            // Example: m_indices[0] = 5 reads mesh point 4. An index outside the array throws
            // IndexOutOfRangeException.
            return m_mesh.GetPoint (m_indices[index] - 1); // m_mesh.GetPoint uses 0-based index ;
            }

        /// <summary>
        /// Get the point index
        /// </summary>
        /// <param name="index">0-based index</param>
        public int GetMeshPointIndex (int index)
            {
            // Returns the stored 1-based index unchanged; BuildEdges depends on these raw values.
            return m_indices[index];
            }

        int[]     m_indices;
        Mesh      m_mesh;

        internal MeshFace (Mesh mesh, int[] indices)
            {
            m_mesh = mesh;
            // Keeps the caller's array reference without copying it or checking its length.
            m_indices = indices;
            }

        protected virtual void Dispose(bool bDisposing)
            {
            }
        #region IDisposable Members
        public void Dispose()
            {
            Dispose(true);
            GC.SuppressFinalize(this);
            }
        #endregion
        }

    /// <summary>
    /// This class describes DTM mesh
    /// </summary>
    public partial class Mesh : IDisposable
        {
        unsafe private IBcDTMMesh*   m_mesh;
        /// <summary>
        /// Meaningful only after BuildEdges has run.
        /// </summary>
        private int     m_edgeCount;

        /// <summary>
        /// Null means edges are not built yet; once set, BuildEdges returns at once.
        /// </summary>
        private MeshEdge[] m_edges = null;
        #region IDisposable Members
        public void Dispose()
            {
            Dispose(true);
            GC.SuppressFinalize(this);
            }

        protected virtual void Dispose(bool bDisposing)
            {
            if (bDisposing)
                {
                Destroy ();
                }
            else
                {
                Release ();
                }
            }

        private void Destroy()
            {
            Release ();
            GC.SuppressFinalize(this);
            }
        #endregion

        private void BuildEdges ()
            {
            if (m_edges == null)
                {
                // PointCount + 1 slots so the largest 1-based index still fits. Each slot lists
                // the larger neighbours of that point.
                System.Collections.ArrayList[] lines = new System.Collections.ArrayList[this.PointCount + 1];
                MeshFace    meshFace;

                m_edgeCount = 0;

                for (int iFace = 0; iFace < this.FaceCount; ++iFace)
                    {
                    meshFace = this.GetFace (iFace);

                    // Sides run 0→1, 1→2, 2→0. Example face (4,7,2): 7 goes under 4, 7 goes under
                    // 2, then 4 goes under 2.
                    int from = meshFace.GetMeshPointIndex(0);
                    int to;
                    for (int ii = 0; ii < 3; ++ii)
                        {
                        if (ii < 2)
                            to = meshFace.GetMeshPointIndex(ii + 1);
                        else
                            to = meshFace.GetMeshPointIndex(0);

                        // Keying by the smaller index makes (a,b) and (b,a) share one list, and
                        // Contains drops the repeat. The count rises only on an actual add, so it
                        // matches the number of stored pairs.
                        if (from < to) // Store for "to" point in "from" array
                            {
                            if (lines[from] == null)
                                {
                                lines[from] = new System.Collections.ArrayList ();
                                lines[from].Add (to);
                                ++m_edgeCount;
                                }
                            else if (!lines[from].Contains (to))
                                {
                                lines[from].Add (to);
                                ++m_edgeCount;
                                }
                            }
                        else // Store for "from" point in "to" array
                            {
                            if (lines[to] == null)
                                {
                                lines[to] = new System.Collections.ArrayList ();
                                lines[to].Add (from);
                                ++m_edgeCount;
                                }
                            else if (!lines[to].Contains (from))
                                {
                                lines[to].Add (from);
                                ++m_edgeCount;
                                }
                            }

                        from = to;
                        }
                    }

                // Edges come out sorted by the smaller index and then in insertion order, so
                // Vertex1 is never larger than Vertex2.
                m_edges = new MeshEdge[m_edgeCount];

                int idx = 0;
                for (int ii = 0; ii < lines.Length; ++ii)
                    {
                    if (lines[ii] != null)
                        {
                        for (int jj = 0; jj < lines[ii].Count; ++jj)
                            {
                            m_edges[idx] = new MeshEdge (ii, (int)lines[ii][jj]);
                            ++idx;
                            }
                        }
                    }
                }
            }

        /// <summary>
        /// Get the number of edges in the mesh
        /// </summary>
        public int EdgeCount
            {
            get
                {
                // The first access builds the edges, so this can cost a full pass over every face.
                BuildEdges ();

                return m_edgeCount;
                }
            }

        /// <summary>
        /// Get the end points of an edge
        /// </summary>
        public DPoint3d[] GetEdge (int index)
            {
            BuildEdges ();

            DPoint3d[] edge = new DPoint3d[2];

            // Subtracts one to turn the stored 1-based index into GetPoint's 0-based index.
            DPoint3d pt = GetPoint (m_edges[index].Vertex1 - 1);
            edge[0] = pt;

            pt = GetPoint (m_edges[index].Vertex2 - 1);
            edge[1] = pt;

            return edge;
            }
        }

    /// <summary>
    /// This class describes DTM mesh edges
    /// </summary>
    public partial class Edges : IDisposable
        {
        unsafe IBcDTMEdges* m_edges;
        #region IDisposable Members
        public void Dispose()
            {
            Dispose(true);
            GC.SuppressFinalize(this);
            }

        /// <summary>
        /// Both branches end in Release; Destroy also suppresses finalization, which Dispose()
        /// repeats.
        /// </summary>
        protected virtual void Dispose(bool bDisposing)
            {
            if (bDisposing)
                {
                Destroy ();
                }
            else
                {
                Release ();
                }
            }

        private void Destroy()
            {
            Release ();
            GC.SuppressFinalize(this);
            }
        #endregion
        }
    }
