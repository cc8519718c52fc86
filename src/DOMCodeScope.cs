using System;
using System.Collections.Generic;

namespace Gizmox.SoldeLia.Migration.Common
{
    /// <summary>
    /// Implements a basic scope.
    /// </summary>
    internal class DOMCodeScope : Dictionary<string, DOMVariable>
    {
        /// <summary>
        /// Set only for child scopes; a root scope keeps null here, and that is what makes
        /// CloseScope refuse to close it.
        /// </summary>
        private readonly DOMCodeScope mobjParentScope;

        /// <summary>
        /// A default constructor.
        /// </summary>
        public DOMCodeScope()
        {
        }

        /// <summary>
        /// A private constructor.
        /// </summary>
        /// <param name="objParentScope">The parent scope whose variables are copied.</param>
        private DOMCodeScope(DOMCodeScope objParentScope)
            : base(objParentScope)
        {
            // The base constructor has already copied the parent's variables, so the child starts
            // with them. Later additions to either scope are not seen by the other.
            this.mobjParentScope = objParentScope;
        }

        /// <summary>
        /// Creates a new child scope.
        /// </summary>
        /// <returns>The child scope.</returns>
        public DOMCodeScope OpenScope()
        {
            return new DOMCodeScope(this);
        }

        /// <summary>
        /// Returns a parent scope.
        /// </summary>
        /// <returns>The parent scope.</returns>
        public DOMCodeScope CloseScope()
        {
            // Only a root scope has no parent, so closing it throws rather than returning null.
            if (this.mobjParentScope == null)
            {
                throw new Exception("Cannot close scope.");
            }
            return this.mobjParentScope;
        }
    }
}
