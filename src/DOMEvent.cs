/*
 * Abstract base for events in the code model. Subclasses supply the add, remove and raise
 * accessors and the access flags, and this class builds the accessor list, the qualified name and
 * the display text from them. GetMemberMethods caches its array on the first call, while
 * GetMethods queries the accessors again each time and returns a new array.
 */
namespace Gizmox.SoldeLia.Migration.Common
{
    using System.Collections.Generic;

    internal abstract class DOMEvent : DOMMember
    {
        private string mstrFullName;
        private DOMMethod[] marrMemberMethods;

        public DOMEvent(DOMMappings objMappings) : base(objMappings){}

        public abstract DOMType EventHandlerType { get; set; }

        public override DOMMethod[] GetMemberMethods()
        {
            // The array is built on the first call and reused after that. Order is add, remove,
            // raise, and null accessors are skipped, so an event with only add and remove yields a
            // two-element array.
            if (marrMemberMethods == null)
            {
                var objMethodList = new List<DOMMethod>();
                DOMMethod objMethod = null;

                objMethod = GetAddMethod();
                if (objMethod != null)
                {
                    objMethodList.Add(objMethod);
                }
                objMethod = GetRemoveMethod();
                if (objMethod != null)
                {
                    objMethodList.Add(objMethod);
                }
                objMethod = GetRaiseMethod();
                if (objMethod != null)
                {
                    objMethodList.Add(objMethod);
                }

                marrMemberMethods = objMethodList.ToArray();
            }

            return marrMemberMethods;
        }

        public override bool IsEvent { get { return true; } }
        public override string FullName
        {
            get
            {
                // Built once and cached. For example, a declaring type whose FullName is Ns.Form
                // and an event named Click give "Ns.Form::Click".
                if (mstrFullName == null)
                {
                    mstrFullName = string.Format("{0}::{1}", DeclaringType.FullName, this.Name);
                }
                return mstrFullName;
            }
        }
        public override DOMType OwnerElement { get { return DeclaringType; } }
        public override bool IsReportable { get { return true; } }

        public override string ToDisplayString(bool blnDisplayOwner)
        {
            string strOwnerPeriphrase = string.Empty;

            // With the owner shown, the result has the shape "Owner.Click : HandlerType"; without
            // it, "Click : HandlerType". Each type's text comes from
            // DOMElement.ToDisplayTypeString.
            if (blnDisplayOwner)
            {
                strOwnerPeriphrase = string.Format("{0}.", DOMElement.ToDisplayTypeString(DeclaringType));
            }

            return string.Format("{0}{1} : {2}", strOwnerPeriphrase, ToDisplayNameString(), DOMElement.ToDisplayTypeString(EventHandlerType));
        }

        private string ToDisplayNameString()
        {
            return Name;
        }

        public abstract bool IsFamily { get; }

        public abstract bool IsPublic { get; }

        public abstract DOMMethod GetAddMethod();

        public abstract DOMMethod GetRemoveMethod();

        public abstract DOMMethod GetRaiseMethod();

        public abstract bool IsPrivate { get; }

        public abstract bool IsProtected { get; }

        public abstract bool IsInternal { get; }

        public abstract bool IsProtectedInternal { get; }

        public abstract bool IsStatic { get; }

        /// <summary>
        /// Uses the same add, remove, raise order and null skipping as GetMemberMethods, but caches
        /// nothing. Each call asks the accessors again and returns a fresh array the caller may
        /// change.
        /// </summary>
        public DOMMethod[] GetMethods()
        {
            var objMethodList = new List<DOMMethod>();
            DOMMethod objMethod = null;

            objMethod = GetAddMethod();
            if (objMethod != null)
            {
                objMethodList.Add(objMethod);
            }

            objMethod = GetRemoveMethod();
            if (objMethod != null)
            {
                objMethodList.Add(objMethod);
            }

            objMethod = GetRaiseMethod();
            if (objMethod != null)
            {
                objMethodList.Add(objMethod);
            }

            return objMethodList.ToArray();
        }
    }
}
