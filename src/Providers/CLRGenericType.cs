namespace Gizmox.SoldeLia.Migration.Common.Providers
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// .NET implementation of <see cref="DOMGenericType"/>.
    /// </summary>
    internal class CLRGenericType : DOMGenericType
    {
        #region Fields

        /// <summary>
        /// This is the same object the base class stores, held here with its CLR-specific type so
        /// that members such as Instance and GetEnumNames can be reached without a cast.
        /// </summary>
        private readonly CLRType mobjDOMType;
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="CLRGenericType"/> class.
        /// </summary>
        /// <param name="objDOMType">DOM Type.</param>
        /// <param name="objDOMTypes">Type Arguments.</param>
        public CLRGenericType(CLRType objDOMType, DOMType[] objDOMTypes)
          : base(objDOMType, objDOMTypes)
        {
            // The base constructor has already read Mappings from this type, so it must not be
            // null.
            this.mobjDOMType = objDOMType;
        }

        #region Properties

        /// <summary>
        /// Gets a value indicating whether the current type represents a type parameter.
        /// </summary>
        /// <value>
        /// true if the current type represents a type parameter; otherwise, false.
        /// </value>
        public override bool IsGenericParameter
        {
            get
            {
                // This repeats the base class answer. A closed CLR generic type is never a type
                // parameter.
                return false;
            }
        }
        #endregion


        /// <summary>
        /// Returns an array containing string representation for the enum members.
        /// </summary>
        /// <returns></returns>
        public override IEnumerable<string> GetEnumNames()
        {
            // Enum names come from the wrapped definition, not from the type arguments.
            return this.mobjDOMType.GetEnumNames();
        }

        /// <summary>
        /// Gets a value indicating whether the current type is a generic type.
        /// </summary>
        /// <value>
        /// true if the current type is a generic type; otherwise, false.
        /// </value>
        public override bool IsGenericType
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the type is passed by reference.
        /// </summary>
        /// <value>
        /// Returns a value indicating whether the type is passed by
        /// reference.
        /// </value>
        public override bool IsByRef
        {
            get
            {
                // A closed generic type is never treated as a by-reference type here.
                return false;
            }
        }

        /// <summary>
        /// Gets the delegate's method info.
        /// </summary>
        /// <returns>
        /// the delegate's method info.
        /// </returns>
        public override DOMMethod GetDeledateMethod()
        {
            // This always returns null, so callers must not rely on a delegate method for this
            // type.
            return null;
        }

        /// <summary>
        /// Gets a value indicating whether this instance is COM.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is COM; otherwise, <c>false</c>.
        /// </value>
        public override bool IsCOM
        {
            // A closed CLR generic type is always reported as not COM, so COMInfo is null as well.
            get { return false; }
        }

        /// <summary>
        /// Gets the COM info.
        /// </summary>
        /// <value>
        /// The COM info.
        /// </value>
        public override DOMTypeComInfo COMInfo
        {
            get { return null; }
        }

        /// <summary>
        /// Determines whether Type is public.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is public; otherwise, <c>false</c>.
        /// </value>
        public override bool IsPublic
        {
            get
            {
                // Visibility is that of the wrapped definition. The accessibility of the type
                // arguments is not taken into account.
                return this.mobjDOMType.IsPublic;
            }
        }

        /// <summary>
        /// Determines whether Type is private.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is private; otherwise, <c>false</c>.
        /// </value>
        public override bool IsPrivate
        {
            get
            {
                return this.mobjDOMType.IsPrivate;
            }
        }

        /// <summary>
        /// Determines whether Type is protected.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is protected; otherwise, <c>false</c>.
        /// </value>
        public override bool IsProtected
        {
            get
            {
                return this.mobjDOMType.IsProtected;
            }
        }

        /// <summary>
        /// Determines whether Type is internal.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is internal; otherwise, <c>false</c>.
        /// </value>
        public override bool IsInternal
        {
            get
            {
                return this.mobjDOMType.IsInternal;
            }
        }

        /// <summary>
        /// Determines whether Type is protected and internal.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is protected internal; otherwise, <c>false</c>.
        /// </value>
        public override bool IsProtectedInternal
        {
            get
            {
                return this.mobjDOMType.IsProtectedInternal;
            }
        }

        /// <summary>
        /// Gets the DOM type instance.
        /// </summary>
        /// <value>
        /// The DOM type instance.
        /// </value>
        public override object Instance
        {
            get
            {
                // This returns the wrapped definition's instance, not a runtime type closed over
                // the arguments.
                return this.mobjDOMType.Instance;
            }
        }
    }
}
