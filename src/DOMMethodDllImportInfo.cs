namespace Gizmox.SoldeLia.Migration.Common
{
    /// <summary>
    /// Provides access to the method's DllImport information
    /// </summary>
    internal abstract class DOMMethodDllImportInfo
    {
        /// <summary>
        /// The DOMMethod
        /// </summary>
        private readonly DOMMethod mobjDOMMethod;

        /// <summary>
        /// Gets the method's entry point
        /// </summary>
        public abstract string EntryPoint
        {
            get;
        }
        /// <summary>
        ///Gets the method's module 
        /// </summary>
        public abstract string Module
        {
            get;
        }

        /// <summary>
        /// Initializing constructor
        /// </summary>
        /// <param name="objDOMMethod"></param>
        internal DOMMethodDllImportInfo(DOMMethod objDOMMethod)
        {
            // Kept so the import data can lead back to the method it belongs to.
            mobjDOMMethod = objDOMMethod;
        }

        /// <summary>
        /// Gets the DOMMethod that has this information
        /// </summary>
        public DOMMethod Method
        {
            get
            {
                return mobjDOMMethod;
            }
        }
    }
}
