/*
 * Models a generic type constructed from an ILType definition and a set of type arguments, both
 * passed on to DOMGenericType. Accessibility flags, enum names and the underlying Instance are
 * forwarded to the definition, while the generic-parameter, generic-type, by-reference and COM
 * queries return fixed answers.
 */
using System.Collections.Generic;
using Mono.Cecil;
using Mono.Cecil.Cil;

namespace Gizmox.SoldeLia.Migration.Common.Providers
{
    /// <summary>
    /// A Generic type made from a generic definition
    /// </summary>
    internal class ILGenericType : DOMGenericType
    {
        /// <summary>
        /// The definition that accessibility, enum names and Instance are read from; the same
        /// object is also handed to the base constructor.
        /// </summary>
        private readonly ILType mobjDOMType;

        public ILGenericType(ILType objDOMType, DOMType[] objDOMTypes)
            : base(objDOMType, objDOMTypes)
        {
            this.mobjDOMType = objDOMType;
        }

        /// <summary>
        /// A constructed type is not an open generic parameter, so this is fixed to false while
        /// IsGenericType is fixed to true.
        /// </summary>
        public override bool IsGenericParameter
        {
            get
            {
                return false;
            }
        }

        public override IEnumerable<string> GetEnumNames()
        {
            return this.mobjDOMType.GetEnumNames();
        }

        public override bool IsGenericType
        {
            get
            {
                return true;
            }
        }

        public override bool IsByRef
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Returns null, so callers get no delegate method from this type even when the definition
        /// is a delegate.
        /// </summary>
        public override DOMMethod GetDeledateMethod()
        {
            return null;
        }

        public override bool IsCOM
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Null, in line with IsCOM being false.
        /// </summary>
        public override DOMTypeComInfo COMInfo
        {
            get
            {
                return null;
            }
        }

        public override bool IsPublic
        {
            get
            {
                return this.mobjDOMType.IsPublic;                
            }
        }

        public override bool IsPrivate
        {
            get
            {
                return this.mobjDOMType.IsPrivate;
            }
        }

        public override bool IsProtected
        {
            get
            {
                return this.mobjDOMType.IsProtected;
            }
        }

        public override bool IsInternal
        {
            get
            {
                return this.mobjDOMType.IsInternal;
            }
        }

        public override bool IsProtectedInternal
        {
            get
            {
                return this.mobjDOMType.IsProtectedInternal;
            }
        }


        /// <summary>
        /// Exposes the definition's underlying object, so the constructed type and its definition
        /// share one Instance.
        /// </summary>
        public override object Instance
        {
            get
            {
                return this.mobjDOMType.Instance;
            }
        }
    }
}
