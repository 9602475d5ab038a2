/*
 * Declares a matrix record (row count, column count, flat value array) and an empty transform
 * class.
 */
namespace Bentley.Civil.BCSystem.Base
{
    public struct Matrix
    {
        public int rows;
        public int cols;
        public double[] mx;
    }

	public class BCTransform
	{
	}
}
