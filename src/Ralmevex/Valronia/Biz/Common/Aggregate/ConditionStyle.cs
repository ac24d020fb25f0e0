namespace Ralmevex.Valronia.Biz.Common.Aggregate
{
    /// <summary>
    /// Conditional styling for a property: the style and CSS class apply only when StyleLogic is
    /// absent or accepts the inner value.
    /// </summary>
    public class ConditionStyle
    {
        /// <summary>
        /// Gets or sets the property.
        /// </summary>
        /// <value>The property.</value>
        public string Property
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the style.
        /// </summary>
        /// <value>The style.</value>
        public string Style
        {
            get;
            set;
        }

        public string CssClass
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the inner class.
        /// </summary>
        /// <value>The inner class.</value>
        public string InnerClass
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the style logic.
        /// </summary>
        /// <value>The style logic.</value>
        public Logic StyleLogic
        {
            get;
            set;
        }

        /// <summary>
        /// Calculates the css.
        /// </summary>
        /// <param name="inner">The inner.</param>
        /// <returns></returns>
        public string CalculateCss(string inner)
        {
            // No logic means the style always applies; a null Style yields an empty string rather
            // than null.
            if (StyleLogic == null || StyleLogic.Validate(inner))
            {
                return Style ?? string.Empty;
            }
            return string.Empty;
        }

        /// <summary>
        /// Calculates the CSS class.
        /// </summary>
        /// <param name="inner">The inner.</param>
        /// <returns></returns>
        public string CalculateCssClass(string inner)
        {
            // Uses the same condition as CalculateCss, so the class and the inline style are
            // applied together or not at all.
            if (StyleLogic == null || StyleLogic.Validate(inner))
            {
                return CssClass ?? string.Empty;
            }
            return string.Empty;
        }
    }
}
