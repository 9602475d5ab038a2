using System;
using System.IO;
using TortaTix.Surveying;

namespace TortaTix.Equation
{
    /// <summary>
    /// Matrix of doubles, rows × columns, for the traverse adjustment and error propagation.
    /// </summary>
    public class Matrix
    {
        private double[,] elements;

        public int NoRows { get; private set; }

        public int NoCols { get; private set; }

        public double this[int row, int col]
        {
            get { return elements[row, col]; }
            set { elements[row, col] = value; }
        }

        public Matrix(int rows, int cols)
        {
            NoRows = rows;
            NoCols = cols;
            elements = new double[rows, cols];
        }

        public double GetElement(int row, int col)
        {
            return elements[row, col];
        }

        public void SetElement(int row, int col, double value)
        {
            elements[row, col] = value;
        }

        /// <summary>Sets every element to zero.</summary>
        public void Initialize()
        {
            elements = new double[NoRows, NoCols];
        }

        public static Matrix operator *(Matrix a, Matrix b)
        {
            if (a == null || b == null)
                throw new MatrixNullException();
            if (a.NoCols != b.NoRows)
                throw new MatrixDimensionException();
            Matrix result = new Matrix(a.NoRows, b.NoCols);
            for (int i = 0; i < a.NoRows; i++)
                for (int j = 0; j < b.NoCols; j++)
                {
                    double sum = 0;
                    for (int k = 0; k < a.NoCols; k++)
                        sum += a.elements[i, k] * b.elements[k, j];
                    result.elements[i, j] = sum;
                }
            return result;
        }

        public static Matrix operator -(Matrix a, Matrix b)
        {
            if (a == null || b == null)
                throw new MatrixNullException();
            if (a.NoRows != b.NoRows || a.NoCols != b.NoCols)
                throw new MatrixDimensionException();
            Matrix result = new Matrix(a.NoRows, a.NoCols);
            for (int i = 0; i < a.NoRows; i++)
                for (int j = 0; j < a.NoCols; j++)
                    result.elements[i, j] = a.elements[i, j] - b.elements[i, j];
            return result;
        }

        /// <summary>The elements row by row as one column (rows × columns by 1).</summary>
        public static Matrix ConvertToVector(Matrix m)
        {
            if (m == null)
                throw new MatrixNullException();
            Matrix result = new Matrix(m.NoRows * m.NoCols, 1);
            for (int i = 0; i < m.NoRows; i++)
                for (int j = 0; j < m.NoCols; j++)
                    result.elements[i * m.NoCols + j, 0] = m.elements[i, j];
            return result;
        }

        public static Matrix Transpose(Matrix m)
        {
            if (m == null)
                throw new MatrixNullException();
            Matrix result = new Matrix(m.NoCols, m.NoRows);
            for (int i = 0; i < m.NoRows; i++)
                for (int j = 0; j < m.NoCols; j++)
                    result.elements[j, i] = m.elements[i, j];
            return result;
        }

        /// <summary>Inverse by Gauss-Jordan elimination with partial pivoting.</summary>
        public static Matrix Inverse(Matrix m)
        {
            if (m == null)
                throw new MatrixNullException();
            if (m.NoRows != m.NoCols)
                throw new MatrixNotSquare();
            int n = m.NoRows;
            double[,] a = (double[,])m.elements.Clone();
            Matrix inv = new Matrix(n, n);
            for (int i = 0; i < n; i++)
                inv.elements[i, i] = 1.0;
            for (int c = 0; c < n; c++)
            {
                int pivot = c;
                for (int r = c + 1; r < n; r++)
                    if (Math.Abs(a[r, c]) > Math.Abs(a[pivot, c]))
                        pivot = r;
                if (Math.Abs(a[pivot, c]) < 1e-300)
                    throw new MatrixDeterminantZero();
                if (pivot != c)
                    for (int k = 0; k < n; k++)
                    {
                        double t = a[c, k]; a[c, k] = a[pivot, k]; a[pivot, k] = t;
                        t = inv.elements[c, k]; inv.elements[c, k] = inv.elements[pivot, k]; inv.elements[pivot, k] = t;
                    }
                double d = a[c, c];
                for (int k = 0; k < n; k++)
                {
                    a[c, k] /= d;
                    inv.elements[c, k] /= d;
                }
                for (int r = 0; r < n; r++)
                {
                    if (r == c || a[r, c] == 0)
                        continue;
                    double f = a[r, c];
                    for (int k = 0; k < n; k++)
                    {
                        a[r, k] -= f * a[c, k];
                        inv.elements[r, k] -= f * inv.elements[c, k];
                    }
                }
            }
            return inv;
        }

        /// <summary>Reads the elements, row by row; the size is set by the constructor.</summary>
        public void SerializeIn(BinaryReader binStream)
        {
            for (int i = 0; i < NoRows; i++)
                for (int j = 0; j < NoCols; j++)
                    elements[i, j] = binStream.ReadDouble();
        }

        public void SerializeOut(BinaryWriter binStream)
        {
            for (int i = 0; i < NoRows; i++)
                for (int j = 0; j < NoCols; j++)
                    binStream.Write(elements[i, j]);
        }
    }
}
