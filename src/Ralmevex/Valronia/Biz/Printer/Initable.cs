namespace Ralmevex.Valronia.Biz.Printer
{
    using Ralmevex.Valronia.Biz.Common.ComApi;
    using Ralmevex.Valronia.Biz.Common.Printer;

    /// <summary>
    /// Init reports whether the printer info matches this type and initialises only on a match.
    /// Clone supplies a separate instance for each initialisation.
    /// </summary>
    public abstract class Initable
    {
        /// <summary>
        /// inicit the printer,if it type match.
        /// </summary>
        /// <param name="info">printer info</param>
        /// <param name="propertyInfo">property info</param>
        /// <returns>true:match,false:unmatch</returns>
        public abstract bool Init(PrinterInfo info, PrinterPropertyInfo propertyInfo);

        /// <summary>
        /// clone self for initialize
        /// </summary>
        /// <returns>clone instance</returns>
        public abstract Initable Clone();
    }
}
