#region Imports

using System;

#endregion Imports

namespace Gizmox.SoldeLia.Migration.Common
{
    /// <summary>
    /// A variable within a code block
    /// </summary>
    internal class DOMCodeVariable : DOMEntity
    {
        /// <summary>
        /// The name of the variable
        /// </summary>
        private readonly string mstrName;

        /// <summary>
        /// The type of the variable
        /// </summary>
        private readonly DOMType mobjType;

        /// <summary>
        /// Initializes a new instance of the <see cref="DOMCodeVariable"/> class.
        /// </summary>
        /// <param name="objMappings">The mappings.</param>
        /// <param name="strName">Name of the variable.</param>
        /// <param name="objType">Type of the variable.</param>
        public DOMCodeVariable(DOMMappings objMappings, string strName, DOMType objType)
            : base(objMappings)
        {
            // Name and type are fixed at construction; the variable is never rebound to another
            // type.
            this.mstrName = strName;
            this.mobjType = objType;
        }

        #region Properties

        /// <summary>
        /// The name of the variable
        /// </summary>
        public string Name
        {
            get
            {
                return this.mstrName;
            }
        }

        /// <summary>
        /// The type of the variable
        /// </summary>
        public DOMType VariableType
        {
            get
            {
                return this.mobjType;
            }
        }

        #endregion //Properties
    }
}
