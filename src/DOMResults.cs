using System;
using System.Collections.Generic;

namespace Gizmox.SoldeLia.Migration.Common
{
	#region Using

	#endregion Using
	
	/// <summary>
	/// Represents the results returned by the DOMm object resolution process which contains the resulting DOM members.
	/// </summary>
	internal class DOMResults : IEnumerable<DOMElement>
	{
		#region Fields

		/// <summary>
		/// All instances start sharing one empty array; Add replaces it rather than writing to it,
		/// so sharing stays harmless.
		/// </summary>
		private DOMElement[] mobjDOMElements = mobjEmptyArray;
		
        /// <summary>
		/// Empty array for reuse
		/// </summary>
		private static DOMElement[] mobjEmptyArray = new DOMElement[0];		
		#endregion Fields

		#region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DOMResults"/> class.
        /// </summary>
        internal DOMResults()
        {
        }

        #endregion Constructors
				 
        #region Methods

        /// <summary>
        /// Adds the specified element.
        /// </summary>
        /// <param name="objDOMElement">The element.</param>
        public void Add(DOMElement objDOMElement)
        {
            // The shared empty array is never written to; the first element always gets a fresh
            // one-slot array.
            if (this.mobjDOMElements.Length == 0)
            {
                this.mobjDOMElements = new DOMElement[] { objDOMElement };
            }
            else
            {
                // Each add copies into an array one longer, e.g. three elements become four, so
                // adding n elements costs quadratic copying.
                DOMElement[] arrNewDOMElements = new DOMElement[this.mobjDOMElements.Length + 1];
                this.mobjDOMElements.CopyTo(arrNewDOMElements, 0);
                arrNewDOMElements[arrNewDOMElements.Length - 1] = objDOMElement;
                this.mobjDOMElements = arrNewDOMElements;
            }
        }
        
        /// <summary>
		/// Converts a result to a DOM element.
		/// </summary>
		/// <returns></returns>
		public DOMElement ToElement()
		{
			// Only the first result counts; any further ones are dropped.
			if (this.mobjDOMElements.Length > 0)
			{
				return this.mobjDOMElements[0];
			}
			return null;
		}

		#endregion Methods

		#region Operators

        /// <summary>
        /// Implicits the specified results.
        /// </summary>
        /// <param name="objResults">The results.</param>
        /// <returns></returns>
		public static implicit operator DOMElement(DOMResults objResults)
		{
			// A null result set converts to null rather than throwing.
			if (objResults != null)
			{
				return objResults.ToElement();
			}
			return null;
		}

        /// <summary>
        /// Implicits the specified results.
        /// </summary>
        /// <param name="objResults">The results.</param>
        /// <returns></returns>
		public static implicit operator DOMType(DOMResults objResults)
		{
			if (objResults != null)
			{
				// Returns the first element that is a type, skipping leading members; null if none
				// is a type.
				foreach (DOMElement objDOMElement in objResults)
				{
					DOMType objType = objDOMElement as DOMType;					
					if (objType != null)
					{
						return objType;
					}
				}
			}
			return null;
		}

        /// <summary>
        /// Implicits the specified DOM element.
        /// </summary>
        /// <param name="objDOMElement">The DOM element.</param>
        /// <returns></returns>
		public static implicit operator DOMResults(DOMElement objDOMElement)
		{
			// A null element gives a null result set, not an empty one.
			if (objDOMElement != null)
			{
                DOMResults objResultSet = new DOMResults();
                objResultSet.Add(objDOMElement);
				return objResultSet;
			}
			return null;
		}

        #endregion Operators

        #region IEnumerable<DOMElement> Members

        /// <summary>
		/// Returns an enumerator that iterates through the collection.
		/// </summary>
		/// <returns>
		/// A <see cref="T:System.Collections.Generic.IEnumerator`1"/> that can be used to iterate through the collection.
		/// </returns>
		IEnumerator<DOMElement> IEnumerable<DOMElement>.GetEnumerator()
		{
			// Each enumerator gets the current array; later Adds replace the array and are not
			// seen by enumerators already made.
			return new DOMResultsEnumerator(this.mobjDOMElements);
		}

		/// <summary>
		/// Returns an enumerator that iterates through a collection.
		/// </summary>
		/// <returns>
		/// An <see cref="T:System.Collections.IEnumerator"/> object that can be used to iterate through the collection.
		/// </returns>
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return new DOMResultsEnumerator(this.mobjDOMElements);
		}				
		#endregion IEnumerable<DOMElement> Members
		
		#region DOMResultsEnumerator

		/// <summary>
		/// Implementes a DOM results enumerator.
		/// </summary>
		private class DOMResultsEnumerator : IEnumerator<DOMElement>
		{
			#region Fields

			/// <summary>
			/// The enumerator DOME elements
			/// </summary>
			private readonly DOMElement[] mobjElements;

			/// <summary>
			/// The enumerator positiion.
			/// </summary>
			private int mintPosition;

            private DOMElement mobjCurrent;
			
			#endregion Fields

			#region Constructors
			
			/// <summary>
			/// Initializes a new instance of the <see cref="DOMResultsEnumerator"/> class.
			/// </summary>
			/// <param name="objElements">The elements.</param>
			public DOMResultsEnumerator(DOMElement[] objElements)
			{
				this.mobjElements = objElements;
			}
			
			#endregion Constructors
			
			#region IEnumerator<DOMElement> Members

			/// <summary>
			/// Gets the element in the collection at the current position of the enumerator.
			/// </summary>
			/// <value></value>
			/// <returns>
			/// The element in the collection at the current position of the enumerator.
			/// </returns>
			public DOMElement Current
			{
				get
				{
					return this.mobjCurrent;
				}
			}

			#endregion IEnumerator<DOMElement> Members

			#region IDisposable Members
			void IDisposable.Dispose()
			{
			}
			#endregion IDisposable Members

			#region IEnumerator Members
			/// <summary>
			/// Gets the element in the collection at the current position of the enumerator.
			/// </summary>
			/// <value></value>
			/// <returns>
			/// The element in the collection at the current position of the enumerator.
			/// </returns>
			object System.Collections.IEnumerator.Current
			{
				get
				{
					return this.Current;
				}
			}

			/// <summary>
			/// Advances the enumerator to the next element of the collection.
			/// </summary>
			/// <returns>
			/// true if the enumerator was successfully advanced to the next element; false if the enumerator has passed the end of the collection.
			/// </returns>
			/// <exception cref="T:System.InvalidOperationException">
			/// The collection was modified after the enumerator was created.
			/// </exception>
			bool System.Collections.IEnumerator.MoveNext()
			{
				// Current is set before the position moves, so after the last element it keeps
				// that element rather than clearing.
				if (this.mobjElements.Length > this.mintPosition)
				{
					if (this.mobjElements.Length > this.mintPosition)
					{
						this.mobjCurrent = this.mobjElements[this.mintPosition];
					}
					this.mintPosition++;
					return true;
				}
				return false;
			}

			/// <summary>
			/// Sets the enumerator to its initial position, which is before the first element in the collection.
			/// </summary>
			/// <exception cref="T:System.InvalidOperationException">
			/// The collection was modified after the enumerator was created.
			/// </exception>
			void System.Collections.IEnumerator.Reset()
			{
				// Reset rewinds the position but leaves Current at the last element until MoveNext
				// runs.
				this.mintPosition = 0;
			}
			#endregion IEnumerator Members
		}
		#endregion DOMResultsEnumerator
    }
}
