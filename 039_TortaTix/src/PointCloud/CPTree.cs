using System;
using System.Linq;
using System.Collections.Generic;
using SysaNix;
using TortaTix.PointCloud;
using TortaTix.BasicObjects;
using TortaTix.Point;
using TortaTix.General;
using System.IO;

namespace TortaTix.PointCloud
{
    /// <summary>
    /// This class represents the kd-tree.
    /// </summary>
    public class CPTree: List<CPTreeNode>
    {
        /// <summary>
        /// Calculates the kd-tree.
        /// </summary>
        /// <param name="pointsCloud"> Cloud that stores all the points with their coordinates separated in 
        /// x, y, z.</param>
        /// <param name="ptMax"> Represents the right upper corner of the polygon that envelops the cloud.</param>
        /// <param name="ptMin"> Represents the left lower corner of the polygon that envelops the cloud.</param>
        /// <param name="verticesPerNode"> Parameter that determines the maximum number of points per node (sheet)
        /// of the tree.</param>
        public void Calculate(CPPointsCloud pointsCloud,
            CPPoint3D ptMax, CPPoint3D ptMin, int verticesPerNode)
        {
            // Discards any earlier nodes so the root created next always lands at index 0, which
            // DivideTree, GetLeaves and GetLeaf all take as the root.
            Clear();

            int indexRoot = NewNode();

            int totalVertices = pointsCloud.Count;

            // The point range is inclusive, so an empty cloud passes nFim = -1 and the root stays
            // a leaf with LeftNode 0 and RightNode -1. The Leaf type passed in never equals an X
            // or Y split, so the first split always sorts.
            DivideTree(ptMax.X, ptMax.Y, ptMin.X, ptMin.Y, TreeNodeType.Leaf, 0, totalVertices - 1, this[0],
                verticesPerNode, pointsCloud.PointsOfTheCloud);
        }

        /// <summary>
        /// Recursively create the kd-tree.
        /// </summary>
        private void DivideTree(double maxX, double maxY, double minX, double minY, TreeNodeType nodeType,
           int nIni, int nFim, CPTreeNode node, int verticerPerNode,
           CPMultiList<double> pointsOfTheCloud)
        {
            // Every node keeps the box it covers, because GetLinhas draws split lines across these
            // bounds.
            node.MaxX = maxX;
            node.MinX = minX;
            node.MaxY = maxY;
            node.MinY = minY;

            // Todos os pontos de 'A' a 'fim' cabem na folha
            if (nFim - nIni <= verticerPerNode)
            {
                // A leaf keeps its inclusive point range in LeftNode and RightNode rather than
                // child indices. With verticerPerNode 8, the range 0..8 holds nine points and
                // still becomes a leaf, because the test compares the difference of the indices.
                node.NodeType = TreeNodeType.Leaf;
                node.LeftNode = nIni;
                node.RightNode = nFim;
                node.Separator = double.PositiveInfinity;
                return;
            }

            // The split goes across the longer side of the node's box. On equal sides the Y axis
            // is chosen.
            if (maxX - minX > maxY - minY)
            {
                node.NodeType = TreeNodeType.X;
            }
            else
            {
                node.NodeType = TreeNodeType.Y;
            }

            // Sorting is skipped when the parent already split on the same axis, because the
            // parent's sort left this sub-range ordered on that coordinate.
            if (node.NodeType != nodeType)
                QSort(nIni, nFim, node.NodeType, pointsOfTheCloud);

            // Points are stored flat as x, y, z triples, so the enum value is taken as the offset
            // 0 or 1 inside a triple.
            int coord = (int)node.NodeType;
            int mid = nIni + ((nFim - nIni) / 2);

            int i;
            // This moves the split forward past points equal to the median, so equal coordinates
            // never fall on both sides of the separator.
            for (i = mid + 1; i <= nFim; i++)
                if (pointsOfTheCloud[3 * mid + coord] != pointsOfTheCloud[3 * i + coord])
                {
                    break;
                }
            // Every point after the median ties with it, so the search turns back to find the last
            // smaller value.
            if (i > nFim)
            {
                for (i = mid - 1; i >= nIni; i--)
                    if (pointsOfTheCloud[3 * mid + coord] != pointsOfTheCloud[3 * i + coord])
                    {
                        break;
                    }
                // The whole range has one coordinate value on this axis and cannot be split, so it
                // is kept as a leaf of any size.
                if (i < nIni)
                {
                    node.NodeType = TreeNodeType.Leaf;
                    node.LeftNode = nIni;
                    node.RightNode = nFim;
                    node.Separator = double.PositiveInfinity;
                    return;
                }
                mid = i;
            }
            else
                mid = i - 1;

            // The separator is the midpoint between the last point on the left and the first on
            // the right. For 2.0 and 5.0 it is 3.5, so points equal to or above it go right.
            node.Separator = (pointsOfTheCloud[3 * mid + coord] + pointsOfTheCloud[3 * (mid + 1) + coord]) / 2.0;
            // Both children are appended before recursion, so their indices are fixed before
            // either subtree adds nodes.
            node.LeftNode = NewNode();
            node.RightNode = NewNode();

            if (node.NodeType == TreeNodeType.Y)
            {
                // The left child gets the box below the separator and the right child the box
                // above it, which matches the >= test used in the searches.
                DivideTree(maxX, node.Separator, minX, minY, TreeNodeType.Y, nIni, mid,
                    this[node.LeftNode], verticerPerNode, pointsOfTheCloud);

                DivideTree(maxX, maxY, minX, node.Separator, TreeNodeType.Y, mid + 1, nFim,
                    this[node.RightNode], verticerPerNode, pointsOfTheCloud);
            }
            else
            {
                DivideTree(node.Separator, maxY, minX, minY, TreeNodeType.X, nIni, mid,
                     this[node.LeftNode], verticerPerNode, pointsOfTheCloud);

                DivideTree(maxX, maxY, node.Separator, minY, TreeNodeType.X, mid + 1, nFim,
                    this[node.RightNode], verticerPerNode, pointsOfTheCloud);
            }
        }

        /// <summary>
        /// Applies the quicksort to the points table.
        /// </summary>
        private void QSort(int nStart, int nEnd, TreeNodeType nodeType,
                CPMultiList<double> pointsOfTheCloud)
        {
            // This sorts triples in place by one coordinate over the inclusive range nStart..nEnd,
            // swapping x, y and z together so each point stays whole.
            int coord = (int)nodeType;
            int i = nStart, j = nEnd;
            int middle = (nStart + nEnd) / 2;

            double dMiddle = pointsOfTheCloud[3 * middle + coord];

            while (i <= j)
            {
                // The pivot value stays in the range, so this scan stops at it and does not go
                // past the end.
                while (dMiddle > pointsOfTheCloud[3 * i + coord])
                    i++;
                try
                {
                    while (pointsOfTheCloud[3 * j + coord] > dMiddle)
                        j--;
                }
                catch (Exception)
                { }
                if (i < j)
                {
                    try
                    {
                        pointsOfTheCloud.Swap(3 * i, 3 * j);
                        pointsOfTheCloud.Swap(3 * i + 1, 3 * j + 1);
                        pointsOfTheCloud.Swap(3 * i + 2, 3 * j + 2);
                    }
                    catch (Exception)
                    { }
                    i++;
                    j--;
                }
                else if (i == j) i++;
            }

            // After partitioning, every value in nStart..j is <= the pivot and every value in
            // i..nEnd is >= it.
            if (nStart < j)
                QSort(nStart, j, nodeType, pointsOfTheCloud);

            if (i < nEnd)
                QSort(i, nEnd, nodeType, pointsOfTheCloud);
        }

        /// <summary>
        /// Creates a new node and adds it into the list.
        /// </summary>
        /// <returns>The index of the new node.</returns>
        private int NewNode()
        {
            CPTreeNode newNode = new CPTreeNode();
            // Index is set to the list position so leaves found later can be read back as
            // positions in this list.
            newNode.Index = this.Count;

            Add(newNode);
            return Count - 1;
        }

        /// <summary>
        /// Method that gets the last nodes of the kd-tree.
        /// </summary>
        /// <param name="area"> The area to search.</param>
        /// <param name="nodeIndex"> Index of the node where the search starts.</param>
        /// <returns> Represents a list of the last nodes of the kd-tree.</returns>
        public List<int> GetLeaves(CPGlobalStructs.CPCursorArea area, int nodeIndex = 0)
        {
            List<int> leaves = new List<int>();
            CPTreeNode node = this[nodeIndex];

            // A leaf is returned whole, so callers still have to test each point in it against the
            // area.
            if (node.NodeType == TreeNodeType.Leaf)
            {
                leaves.Add(nodeIndex);
            }
            else if (node.NodeType == TreeNodeType.X)
            {
                // The right side holds values >= Separator, so an area starting at the separator
                // skips the left side. Only an area that crosses the separator searches both
                // sides.
                if (area.minX >= node.Separator)
                {
                    leaves.AddRange(GetLeaves(area, node.RightNode));
                }
                else
                    if (area.maxX < node.Separator)
                {
                    leaves.AddRange(GetLeaves(area, node.LeftNode));
                }
                else
                {
                    leaves.AddRange(GetLeaves(area, node.RightNode));
                    leaves.AddRange(GetLeaves(area, node.LeftNode));
                }
            }
            else if (node.NodeType == TreeNodeType.Y)
            {
                if (area.minY >= node.Separator)
                    leaves.AddRange(GetLeaves(area, node.RightNode));
                else
                    if (area.maxY < node.Separator)
                    leaves.AddRange(GetLeaves(area, node.LeftNode));
                else
                {
                    leaves.AddRange(GetLeaves(area, node.RightNode));
                    leaves.AddRange(GetLeaves(area, node.LeftNode));
                }
            }

            return leaves;
        }

        /// <summary>
        /// Gets the leaf of a point.
        /// </summary>
        public int GetLeaf(CPPoint3D point, int nodeIndex = 0)
        {
            int leaves = -1;
            CPTreeNode node = this[nodeIndex];

            // This returns the stored Index rather than nodeIndex, which relies on Index matching
            // the list position. Calculate and SerializeIn both keep them equal.
            if (node.NodeType == TreeNodeType.Leaf)
            {
                leaves = node.Index;
            }
            else if (node.NodeType == TreeNodeType.X)
            {
                if (point.X >= node.Separator)
                {
                    return GetLeaf(point, node.RightNode);
                }
                else
                   if (point.X < node.Separator)
                {
                    return GetLeaf(point, node.LeftNode);
                }
            }
            else if (node.NodeType == TreeNodeType.Y)
            {
                if (point.Y >= node.Separator)
                    return GetLeaf(point, node.RightNode);
                else
                   if (point.Y < node.Separator)
                    return GetLeaf(point, node.LeftNode);
            }

            return leaves;
        }

        public CPRectangle CalculateRectangle(CPLine line, double delta)
        {
            double length = line.Length2D;
            double width = 2 * delta;
                
            // The start point is moved sideways by delta, at a right angle to the line, so the
            // rectangle is 2*delta wide and centred on the line.
            CPAzimuth azim = line.Azimuth + Math.PI / 2.0;
            CPPoint3D pt = new CPPoint3D(line.StartPoint, azim.Radian, delta);

            CPRectangle shape = new CPRectangle(pt, width, length, line.Azimuth.ToAngle().Radian);
            return shape;
        }

        /// <summary>
        /// Gets all the lines of each node on the kd-tree.
        /// </summary>
        public List<double> GetLinhas()
        {
            // Each split adds two points as four numbers (x1, y1, x2, y2), running across the
            // node's box. Leaves add nothing.
            List<double> linhas = new List<double>();
            foreach (CPTreeNode node in this)
            {
                if (node.NodeType == TreeNodeType.X)
                {
                    linhas.Add(node.Separator);
                    linhas.Add(node.MaxY);

                    linhas.Add(node.Separator);
                    linhas.Add(node.MinY);

                }
                else if (node.NodeType == TreeNodeType.Y)
                {
                    linhas.Add(node.MaxX);
                    linhas.Add(node.Separator);

                    linhas.Add(node.MinX);
                    linhas.Add(node.Separator);
                }
            }
            return linhas;
        }


        #region   OFFLINE FORMAT
        public void SerializeIn(BinaryReader binStream)
        {
            // Index is not in the file, so it is rebuilt from the read order. This keeps GetLeaf's
            // node.Index equal to the list position.
            this.Clear();

            int count = binStream.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                CPTreeNode node = new CPTreeNode();
                node.SerializeIn(binStream);
                node.Index = i;
                this.Add(node);
            }
        }

        public void SerializeOut(BinaryWriter binStream)
        {
            // The layout is an Int32 node count followed by the fixed-size records written by
            // CPTreeNode.SerializeOut.
            binStream.Write(this.Count);

            for (int i = 0; i < Count; i++)
            {
                CPTreeNode node = this[i];
                node.SerializeOut(binStream);
            }
        }

        public void Save(string filename)
        {
            using (BinaryWriter binStream = new
                BinaryWriter(File.Open(filename, FileMode.Create)))
            {
                SerializeOut(binStream);
                binStream.Flush();
            }
        }

        public void Load(string filename)
        {
            using (BinaryReader binStream = new
                BinaryReader(File.Open(filename, FileMode.Open)))
            {
                this.SerializeIn(binStream);
            }
        }
        #endregion
    }

    /// <summary>
    /// Class that represents a node (sheet) in the kd-tree.
    /// </summary>
    public class CPTreeNode
    {
        /// <summary>
        /// Property that describes the type of the node.
        /// </summary>
        public TreeNodeType NodeType { get; set; }

        /// <summary>
        /// Property element that describes the separator.
        /// </summary>
        public double Separator { get; set; }

        /// <summary>
        /// Property element that describes the right node when there are division in the point cloud.
        /// </summary>
        public int RightNode { get; set; }

        /// <summary>
        /// Property element that describes the left node when there are division in the point cloud.
        /// </summary>
        public int LeftNode { get; set; }

        public double MaxX { get; set; }
        public double MaxY { get; set; }
        public double MinX { get; set; }
        public double MinY { get; set; }

        public int Index { get; set; }


        /// <summary>
        /// Constructor of the class CPTreeNode.
        /// </summary>
        public CPTreeNode()
        {
            // A new node starts as an empty leaf with an inverted box (max -infinity, min
            // +infinity) until DivideTree fills it in.
            NodeType = TreeNodeType.Leaf;
            LeftNode = -1;
            RightNode = -1;
            Separator = double.PositiveInfinity;
            MaxX = double.NegativeInfinity;
            MaxY = double.NegativeInfinity;
            MinX = double.PositiveInfinity;
            MinY = double.PositiveInfinity;
            Index = -1;
        }

        #region OFFLINE FORMAT TREE
        /// <summary>
        /// Reads the node from the binary stream.
        /// </summary>
        /// <param name="binStream">The stream to read from.</param>
        public void SerializeIn(BinaryReader binStream)
        {

            // The field order here must match SerializeOut exactly, since the record has no tags.
            // Index is not stored.
            NodeType = (TreeNodeType)binStream.ReadInt32();
            Separator = binStream.ReadDouble();
            RightNode = binStream.ReadInt32();
            LeftNode = binStream.ReadInt32();
            MaxX = binStream.ReadDouble();
            MaxY = binStream.ReadDouble();
            MinX = binStream.ReadDouble();
            MinY = binStream.ReadDouble();

        }
        /// <summary>
        /// Does the reverse process of SerializeIn.
        /// </summary>
        /// <param name="binStream">The stream to write to.</param>
        public void SerializeOut(BinaryWriter binStream)
        {
            binStream.Write((int)NodeType);
            binStream.Write(Separator);
            binStream.Write(RightNode);
            binStream.Write(LeftNode);
            binStream.Write(MaxX);
            binStream.Write(MaxY);
            binStream.Write(MinX);
            binStream.Write(MinY);

        }
        #endregion
    }
}
