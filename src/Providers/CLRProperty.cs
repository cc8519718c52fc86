/*
 * Wraps a reflection PropertyInfo as a DOMProperty, so the migration DOM can treat a compiled CLR
 * property like any other property. Most answers come straight from the PropertyInfo and its
 * accessor methods. The DOM-typed values are resolved on first use through the shared Mappings or
 * the owning CLRType and then cached in fields: property type, declaring type, getter, setter and
 * overridden property. The modifier flags are all computed from the accessor methods, and only
 * IsProtected and IsOverride are cached. GetOverridedProperty calls IsOverride first and uses the
 * static GetProperty helper to find the base property's wrapper.
 */
using System;
using System.Reflection;
namespace Gizmox.SoldeLia.Migration.Common.Providers
{
    internal class CLRProperty : DOMProperty
    {
        #region Fields

        /// <summary>
        /// The wrapped reflection property; it is fixed at construction and the constructor rejects
        /// null.
        /// </summary>
        private readonly PropertyInfo mobjProperty;
        /// <summary>
        /// Lazily resolved DOM wrappers of the accessors. They stay null, and are looked up again
        /// on the next read, when the property lacks that accessor or the owning type's GetMember
        /// returns no DOMMethod.
        /// </summary>
        private DOMMethod mobjGetterMethod;
        private DOMMethod mobjSetterMethod;
        /// <summary>
        /// Owning type used to look up accessor wrappers; kept apart from mobjDeclaringType, which
        /// the DeclaringType getter may replace.
        /// </summary>
        private readonly CLRType mobjType;
        private DOMType mobjPropertyType;
        private DOMType mobjDeclaringType;
        /// <summary>
        /// Cache for GetOverridedProperty; null both before the lookup and after a lookup that
        /// found nothing.
        /// </summary>
        private DOMProperty mobjOverridedProperty;
        /// <summary>
        /// Tri-state caches where null means not computed yet, so a computed false is still
        /// remembered.
        /// </summary>
        private bool? mblnIsProtected = null;
        private bool? mblnIsOverride = null;
        #endregion //Fields

        #region Constructors

        /// <summary>
        /// objType must be non-null because its Mappings is read in the base call before
        /// objProperty is checked.
        /// </summary>
        internal CLRProperty(CLRType objType, PropertyInfo objProperty)
            : base(objType.Mappings)
        {
            if (objProperty == null)
            {
                throw new ArgumentNullException("objProperty");
            }

            this.mobjProperty = objProperty;
            this.mobjType = objType;
            // DeclaringType is seeded with the owning type, so its reflection-based fallback runs
            // only while this field is null.
            this.mobjDeclaringType = objType;
        }

        #endregion //Constructors

        #region Properties
        /// <summary>
        /// Gets the instance of the underlying object (if exist).
        /// </summary>
        public override object Instance
        {
            get
            {
                // Exposes the raw PropertyInfo so callers can reach reflection data the DOM does
                // not model.
                return this.mobjProperty;
            }
        }

        /// <summary>
        /// Gets the string representing the name of of the property.
        /// </summary>
        public override string Name
        {
            get
            {
                return this.mobjProperty.Name;
            }
        }

        public override DOMType PropertyType
        {
            get
            {
                if (this.mobjPropertyType == null)
                {
                    // Unlike DeclaringType, the lookup passes this property as context to
                    // Mappings.GetType; the result is cached after the first read.
                    this.mobjPropertyType = this.Mappings.GetType(this.mobjProperty.PropertyType, this);
                }

                return this.mobjPropertyType;
            }

            // The type comes from compiled metadata, so it cannot be reassigned.
            set { throw new NotSupportedException(); }
        }

        public override DOMType DeclaringType
        {
            get
            {
                if (this.mobjDeclaringType == null)
                {
                    Type objDeclaringType = this.mobjProperty.DeclaringType;
                    // A null reflected declaring type leaves the cache empty, and null is
                    // returned.
                    if (objDeclaringType != null)
                    {
                        this.mobjDeclaringType = this.Mappings.GetType(objDeclaringType);
                    }
                }

                return this.mobjDeclaringType;
            }
        }
        
        #endregion //Properties

        #region Methods
        public override int GetHashCode()
        {
            // The hash follows the wrapped PropertyInfo, so wrappers of the same reflected
            // property hash alike.
            return this.mobjProperty.GetHashCode();
        }

        public override string ToString()
        {
            return this.mobjProperty.ToString();
        }

        /// <summary>
        /// Looks up the wrapper for a property on the given type by name only; a null PropertyInfo
        /// yields null. objDeclaringType must be non-null when objProperty is.
        /// </summary>
        internal static object GetProperty(CLRType objDeclaringType, PropertyInfo objProperty)
        {
            if (objProperty != null)
            {
                return objDeclaringType.GetProperty(objProperty.Name);
            }

            return null;
        }

        /// <summary>
        /// Returns the index parameters of an indexed property.
        /// </summary>
        public override DOMPropertyParameter[] GetIndexParameters()
        {
            ParameterInfo[] arrIndexParameters = this.mobjProperty.GetIndexParameters();
            DOMPropertyParameter[] arrParameters = new DOMPropertyParameter[arrIndexParameters.Length];
            for (int intIndex = 0; intIndex < arrParameters.Length; intIndex++)
            {
                // Each ParameterInfo is wrapped with this property as its owner; a non-indexed
                // property yields an empty array.
                arrParameters[intIndex] = new CLRPropertyParameter(this, arrIndexParameters[intIndex]);
            }
            return arrParameters;
        }
        #endregion //Methods

        #region DOM Members

        /// <summary>
        /// Gets a value indicating whether the DOM property is private.
        /// </summary>  
        public override bool IsPrivate
        {
            get
            {
                // GetAccessors(true) includes non-public accessors, so the property is reported
                // private only when every accessor is private.
                foreach (MethodInfo objMethod in this.mobjProperty.GetAccessors(true))
                {
                    // Example: a public getter with a private setter returns false at the getter.
                    if (!objMethod.IsPrivate)
                    {
                        return false;
                    }
                }
                
                return true;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the DOM property is protected.
        /// </summary>  
        public override bool IsProtected
        {
            get
            {
                if (!this.mblnIsProtected.HasValue)
                {
                    bool blnProtected = false;

                    // Protected if any accessor is family-only; GetAccessors(true) includes
                    // non-public accessors.
                    foreach (MethodInfo objMethod in this.mobjProperty.GetAccessors(true))
                    {
                        // IsFamily is true only for plain protected accessors, not for protected
                        // internal or private protected ones.
                        if (objMethod.IsFamily)
                        {
                            blnProtected = true;
                            break;
                        }
                    }

                    this.mblnIsProtected = blnProtected;
                }

                return this.mblnIsProtected.Value;
            }
        }

        public override DOMMethod Setter
        {
            get
            {
                if (this.mobjSetterMethod == null)
                {
                    // The true argument includes a non-public setter; the reflected method is then
                    // mapped to its DOM wrapper through the owning type.
                    MethodBase objMethod = this.mobjProperty.GetSetMethod(true);
                    if (objMethod != null)
                    {
                        this.mobjSetterMethod = this.mobjType.GetMember(objMethod) as DOMMethod;
                    }
                }

                return this.mobjSetterMethod;
            }
        }

        public override DOMMethod Getter
        {
            get
            {
                if (this.mobjGetterMethod == null)
                {
                    // Same lookup as Setter, applied to the get accessor.
                    MethodBase objMethod = this.mobjProperty.GetGetMethod(true);
                    if (objMethod != null)
                    {
                        this.mobjGetterMethod = this.mobjType.GetMember(objMethod) as DOMMethod;
                    }
                }

                return this.mobjGetterMethod;
            }
        }

        public override bool CanRead
        {
            // CanRead and CanWrite report only whether the accessor exists, whatever its
            // accessibility.
            get { return this.mobjProperty.CanRead; }
        }

        public override bool CanWrite
        {
            get { return this.mobjProperty.CanWrite; }
        }


        public override string CodeFile
        {
            // Relies on DeclaringType being resolvable.
            get { return this.DeclaringType.CodeFile; }
        } 

        #region IDOMElementWithOverride Members

        public override bool IsOverride
        {
            get
            {
                if (!this.mblnIsOverride.HasValue)
                {
                    bool blnIsOverride = false;
                    foreach (MethodInfo objMethod in this.mobjProperty.GetAccessors(true))
                    {
                        // GetBaseDefinition returns the method itself unless it overrides an
                        // inherited declaration. For example, an override of get_Text in a derived
                        // class returns the base class's get_Text.
                        MethodInfo objBaseDefinition = objMethod.GetBaseDefinition();

                        // A new virtual (newslot) accessor is its own base definition, so hiding
                        // does not count as overriding.
                        if (objBaseDefinition != null && objBaseDefinition != objMethod)
                        {
                            blnIsOverride = true;
                            break;
                        }
                    }

                    this.mblnIsOverride = blnIsOverride;
                }

                return this.mblnIsOverride.Value;
            }
        }

        public override DOMProperty GetOverridedProperty()
        {
            // IsOverride is checked first, so a non-override returns null without scanning the
            // accessors.
            if ((this.mobjOverridedProperty == null) && (this.IsOverride))
            {
                foreach (MethodInfo objMethod in this.mobjProperty.GetAccessors(true))
                {
                    MethodInfo objBaseDefinition = objMethod.GetBaseDefinition();

                    if (objBaseDefinition != null && objBaseDefinition != objMethod)
                    {
                        // Strips the accessor prefix up to the first underscore to recover the
                        // property name, for example get_Text becomes Text.
                        string strName = objBaseDefinition.Name.Substring(objBaseDefinition.Name.IndexOf('_') + 1);
                        // Public and non-public instance properties are searched, since only
                        // instance properties can be overridden.
                        PropertyInfo objBasePropertyDefinition = objBaseDefinition.DeclaringType.GetProperty(strName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);

                        // Only a base type that maps to a CLRType can be searched, because
                        // GetProperty requires one.
                        DOMType objBaseDeclaringType = CLRType.GetType(this.Mappings, objBaseDefinition.DeclaringType);
                        if (objBaseDeclaringType != null)
                        {
                            CLRType objBaseType = objBaseDeclaringType as CLRType;
                            if (objBaseType != null)
                            {
                                // If the name lookup on the base type found nothing, GetProperty
                                // returns null and the next accessor is tried.
                                object objOverridedProperty = GetProperty(objBaseType, objBasePropertyDefinition);
                                if (objOverridedProperty != null)
                                {
                                    // The loop stops at the first non-null match, even if the cast
                                    // leaves the cache null.
                                    this.mobjOverridedProperty = objOverridedProperty as DOMProperty;
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            return this.mobjOverridedProperty;
        }
        #endregion

        public override bool IsSealed
        {
            get
            {
                foreach (MethodInfo objMethod in this.mobjProperty.GetAccessors(true))
                {
                    // IsFinal is set for sealed overrides and also for non-virtual implicit
                    // interface implementations, so both report sealed.
                    if (objMethod.IsFinal)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        public override bool IsAbstract
        {
            get
            {
                // Abstract if any one accessor is abstract, not necessarily both.
                foreach (MethodInfo objMethod in this.mobjProperty.GetAccessors(true))
                {
                    // Example: an abstract getter paired with a concrete setter still makes the
                    // property abstract.
                    if (objMethod.IsAbstract)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        public override bool IsVirtual
        {
            get
            {
                foreach (MethodInfo objMethod in this.mobjProperty.GetAccessors(true))
                {
                    // IsVirtual is also true for abstract and override accessors and for interface
                    // implementations, so this returns true for all of those.
                    if (objMethod.IsVirtual)
                    {
                        return true;
                    }
                }

                return false;
            }

        }
        #endregion // DOM Members

    }
}
