using System;
using SysaNix;

namespace TortaTix.Surveying
{
    #region "MatrixLibraryExceptions - private class"
    /// <summary>
    /// Base for matrix exceptions 
    /// </summary>
    class MatrixLibraryExceptions : ApplicationException
    {
        /// <summary>
        /// Default Constructor
        /// </summary>
        /// <param name="message">A mesasge that is displayed when an exception is raised</param>
        public MatrixLibraryExceptions(string message) : base(message) { }
    }
    /// <summary>
    /// Will occur an exception when an given matrix is null
    /// </summary>
    class MatrixNullException : ApplicationException
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public MatrixNullException() :
            base("To do this operation, matrix can not be null") { }
    }
    /// <summary>
    /// Will occur an exception when matrix dimensions don't suit the operation
    /// </summary>
    class MatrixDimensionException : ApplicationException
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public MatrixDimensionException() :
            base("Dimension of the two matrices not suitable for this operation !") { }
    }

    /// <summary>
    /// Will occur an exception when matrix is not square
    /// </summary>
    class MatrixNotSquare : ApplicationException
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public MatrixNotSquare() :
            base("To do this operation, matrix must be a square matrix !") { }
    }
    /// <summary>
    /// Will occur an exception when determinant of matrix equals zero
    /// </summary>
    class MatrixDeterminantZero : ApplicationException
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public MatrixDeterminantZero() :
            base("Determinant of matrix equals zero, inverse can't be found !") { }
    }
    /// <summary>
    /// Will occur an exception when dimension of an given vector is not three-by-one
    /// </summary>
    class VectorDimensionException : ApplicationException
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public VectorDimensionException() :
            base("Dimension of matrix must be [3 , 1] to do this operation !") { }
    }
    /// <summary>
    /// Will occur an exception when given matrix is singular
    /// </summary>
    class MatrixSingularException : ApplicationException
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public MatrixSingularException() :
            base("Matrix is singular this operation cannot continue !") { }
    }

    /// <summary>
    /// Thrown when a vector's size does not suit the operation.
    /// </summary>
    class MatrixSizeException : ApplicationException
    {
        public MatrixSizeException() :
            base("Vector size is not suitable for this operation !") { }
    }
    #endregion
}
