namespace TortaTix.Roads.Exchange.DocBuilder.TG
{
    /// <summary>
    /// 
    /// </summary>
    public abstract class CPTgBuilder : CPDocBuilder
    {
        #region CONSTRUCTORS

        /// <summary>
        /// 
        /// </summary>
        protected CPTgBuilder()
            : base()
        {
        }

        #endregion
    }
}
