namespace Gizmox.SoldeLia.Migration.Common
{
    /// <summary>
    /// A property return type
    /// </summary>
    internal class DOMPropertyReturnType : DOMReturnType
    {
        /// <summary>
        /// Kept so assignability can be read from the property itself.
        /// </summary>
        private readonly DOMProperty mobjProperty;
        
        /// <summary>
        /// Creates a new instance fo dom return type
        /// </summary>
        /// <param name="objProperty"></param>
        /// <param name="objReturnType"></param>
        public DOMPropertyReturnType(DOMProperty objProperty, DOMType objReturnType) : base(objProperty, objReturnType)
        {
            this.mobjProperty = objProperty;
        }

        /// <summary>
        /// Gets wether the retrun value can be assigned a value
        /// </summary>
        public override bool IsAssignable
        {
            get
            {
                // A property return value can be assigned only when the property has a setter.
                return this.mobjProperty.CanWrite;
            }
        }
    }
}
