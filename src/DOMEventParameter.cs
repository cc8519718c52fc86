#region Imports

using System;

#endregion

namespace Gizmox.SoldeLia.Migration.Common
{
    /// <summary>
    /// Contains information about the parameters of an event.
    /// </summary>
    internal abstract class DOMEventParameter : DOMMemberElement
    {
        #region Fields

        /// <summary>
        /// Holds the parameter owner event
        /// </summary>
        private readonly DOMEvent mobjEvent = null;

        /// <summary>
        /// Holds an internal full name value.
        /// </summary>
        private string mstrFullName;

        #endregion //Fields

        #region C'Tor/D'Tor

        /// <summary>
        /// Initializes a new instance of the DOMEventParameter class.
        /// </summary>
        public DOMEventParameter(DOMEvent objEvent) 
            : base(objEvent)
        {
            // Kept apart from the base owner so FullName and ToDisplayString can reach the event
            // directly.
            this.mobjEvent = objEvent;
        }

        #endregion //C'Tor/D'Tor

        #region Abstract Properties

        /// <summary>
        /// The parameter name as displayed in the DOM
        /// </summary>
        /// <value></value>
        public abstract string Name
        {
            get;
        }
		
        /// <summary>
        /// Gets the type of the parameter.
        /// </summary>
        /// <value>The type of the parameter.</value>
        public abstract DOMType ParameterType
        {
            get;
        }

        /// <summary>
        /// Gets a value indicating whether this parameter is declared as a "params" parameter.
        /// </summary>
        /// <value><c>true</c> if this instance is param array; otherwise, <c>false</c>.</value>
        public abstract bool IsParamArray
        {
            get;
        }
		
        #endregion // Abstract Properties

		#region Abstract Methods
		
		/// <summary>
		/// Returns a copy of this parameter with its type replaced by objType, for use on a
		/// constructed generic event.
		/// </summary>
		public abstract DOMEventParameter MakeGenericParameter(DOMType objType);
		
		#endregion //Abstract Methods

        #region Properties

        /// <summary>
        /// Full XML DOM type name
        /// </summary>
        /// <example>TypeEntity[System:Int32]</example>
        /// <value></value>
        public override string FullName
        {
            get
            {
                if (this.mstrFullName == null)
                {
                    // Cached on first use, e.g. "Evt::p[sender]:System.Object" when the event's
                    // full name is "Evt". The event and parameter type must already be in place,
                    // or the cached name is built from incomplete data.
                    this.mstrFullName = string.Format("{0}::p[{1}]:{2}", this.mobjEvent.FullName, this.Name, this.ParameterType.FullName);
                }

                return this.mstrFullName;
            }
        }

        /// <summary>
        /// Gets the owner event.
        /// </summary>
        /// <value>The event.</value>
        public DOMEvent Event
        {
            get
            {
                return this.mobjEvent;
            }
        }

        public override DOMType OwnerElement
        {
            // The owner is the type declaring the event, not the event itself.
            get { return this.mobjEvent.DeclaringType; }
        }
		
        #endregion //Properties

        #region Methods

        public override string ToDisplayString(bool blnDisplayOwner)
        {
            string strDeclaringTypeName = string.Empty;

            if (blnDisplayOwner)
            {
                // The trailing dot joins the owner to the name, as in "Form1.sender : Object".
                strDeclaringTypeName = string.Format("{0}.", DOMElement.ToDisplayTypeString(this.Event.DeclaringType));
            }

            return string.Format("{0}{1} : {2}",
                strDeclaringTypeName,
                this.Name,
                 DOMElement.ToDisplayTypeString(this.ParameterType));
        }

        #endregion Methods
    }
}
