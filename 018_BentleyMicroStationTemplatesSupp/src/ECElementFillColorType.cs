namespace Bentley.MicroStation.Templates.Support
{
    /// <summary>
    /// The installed EC type of an element fill colour: a colour index, kept apart from the line colour type.
    /// </summary>
    public class ECElementFillColorType : ECElementColorType
    {
        public static new readonly ECElementFillColorType Instance = new ECElementFillColorType();

        private ECElementFillColorType() : base("ECElementFillColor")
        {
        }
    }
}
