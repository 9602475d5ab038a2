// Stand-in for the host program's COM-style object model: the context of element copies between models (the stand-in
// copies plain elements: nothing to remember).
namespace Bentley.Interop.MicroStationDGN
{
    public class CopyContext
    {
        /// <summary>False: a copy is made but not added to the target model.</summary>
        public bool AddElementToModel { get; set; } = true;
    }
}
