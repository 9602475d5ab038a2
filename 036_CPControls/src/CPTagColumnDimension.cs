namespace CPControls
{
    /// <summary>
    /// Column tag of a grid column holding lengths: the number of decimals it shows.
    /// </summary>
    public class CPTagColumnDimension
    {
        public int Precision { get; set; }

        public CPTagColumnDimension(int precision)
        {
            Precision = precision;
        }
    }
}
