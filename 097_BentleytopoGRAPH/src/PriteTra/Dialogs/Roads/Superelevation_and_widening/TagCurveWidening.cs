/*
 * Plain row of stake text and optional left and right widening values, labelled "Stake", "Left
 * Side" and "Right Side" through DisplayName.
 */
namespace Bentley.topoGRAPH.Dialogs.Roads.Superelevation_and_widening
{
    class TagCurveWidening
    {
        [System.ComponentModel.DisplayName("Stake")]
        public string Stake
        { get; set; }

        [System.ComponentModel.DisplayName("Left Side")]
        public double? Left
        { get; set; }

        [System.ComponentModel.DisplayName("Right Side")]
        public double? Right
        { get; set; }
    }
}
