namespace Bentley.PrintPreparation
    {
    /*---------------------------------------------------------------------------------**//**
    * Storing the marked details and clearing their highlights
    +---------------+---------------+---------------+---------------+---------------+------*/
    public partial class MarkDetailCommand
        {
        /// <summary>
        /// The marked details are stored with the frame's user texts.
        /// </summary>
        void AddDetailsToModel ()
            {
            Module1.AddDetailsToModel (m_instance);
            }

        void ClearDetailTransients ()
            {
            Module1.ClearDetailTransients ();
            }

        void UpdateViews ()
            {
            Module1.UpdateViews ();
            }
        }
    }
