/*
 * Adapts a Mono.Cecil event definition to the event model. The name and Instance come straight
 * from the definition. The handler type is mapped on first read through the mappings taken from
 * the declaring type, and each accessor is wrapped in an ILMethod on first request and cached. The
 * access and static flags are not read from the event itself but from one accessor picked by
 * GetAnyMethod, and each flag reports false when that returns null.
 */
namespace Gizmox.SoldeLia.Migration.Common.Providers
{
    using System;
    using Mono.Cecil;

    internal class ILEvent : DOMEvent
    {
        #region Ctor

        /// <summary>
        /// The base call reads objType.Mappings before either field is set, so a null type throws
        /// before anything is stored.
        /// </summary>
        internal ILEvent(ILType objType, EventDefinition objEvent)
            : base(objType.Mappings)
        {
            mobjDeclaringType = objType;
            mobjEvent = objEvent;
        }
        private ILType mobjDeclaringType;
        private readonly EventDefinition mobjEvent;
        private DOMType mobjEventType;

        #endregion

        #region DOMEvent Members

        public override string Name { get { return mobjEvent.Name; } }
        public override DOMType EventHandlerType
        {
            get
            {
                if (mobjEventType == null)
                {
                    // Resolved through the mappings with this event as context, then cached. A
                    // null result is not cached, so the lookup repeats on the next read.
                    mobjEventType = Mappings.GetType(mobjEvent.EventType, this);
                }
                return mobjEventType;
            }
            // Setting is rejected with NotSupportedException; the handler type is only ever
            // derived from the Cecil definition.
            set { throw new NotSupportedException(); }
        }

        private DOMMethod mobjAnyMethod;
        /// <summary>
        /// Picks the accessor whose modifiers stand for the whole event. When an add accessor
        /// exists, it is cached and returned. Every flag property below takes its answer from
        /// whatever this method returns.
        /// </summary>
        private DOMMethod GetAnyMethod()
        {
            if (mobjAnyMethod == null)
            {
                mobjAnyMethod = GetAddMethod();
            }
            if (mobjAddMethod == null)
            {
                mobjAnyMethod = GetRemoveMethod();
            }
            if (mobjAddMethod == null)
            {
                mobjAnyMethod = GetRaiseMethod();
            }

            return mobjAnyMethod;
        }

        public override bool IsFamily
        {
            get
            {
                var objMethod = GetAnyMethod();

                // False when no accessor is returned, so such an event counts as neither family
                // nor public.
                return objMethod != null
                    ? objMethod.IsFamily
                    : false;
            }
        }
        public override bool IsPublic
        {
            get
            {
                var objMethod = GetAnyMethod();

                return objMethod != null
                    ? objMethod.IsPublic
                    : false;
            }
        }

        DOMMethod mobjAddMethod;

        public override DOMMethod GetAddMethod()
        {
            // Each wrapper is created once and reused, so callers get the same ILMethod instance
            // on every call. When the definition has no add accessor the field stays null, and the
            // definition is checked again on the next call.
            if (mobjAddMethod == null)
            {
                var objMethodDefinition = mobjEvent.AddMethod;
                if (objMethodDefinition != null)
                {
                    mobjAddMethod = new ILMethod(this, objMethodDefinition);
                }
            }

            return mobjAddMethod;
        }
        DOMMethod mobjRemoveMethod;

        public override DOMMethod GetRemoveMethod()
        {
            if (mobjRemoveMethod == null)
            {
                var objMethodDefinition = mobjEvent.RemoveMethod;
                if (objMethodDefinition != null)
                {
                    mobjRemoveMethod = new ILMethod(this, objMethodDefinition);
                }
            }

            return mobjRemoveMethod;
        }

        DOMMethod mobjRaiseMethod;

        public override DOMMethod GetRaiseMethod()
        {
            if (mobjRaiseMethod == null)
            {
                // InvokeMethod is Cecil's raise accessor and is often absent, so this often
                // returns null.
                var objMethodDefinition = mobjEvent.InvokeMethod;
                if (objMethodDefinition != null)
                {
                    mobjRaiseMethod = new ILMethod(this, objMethodDefinition);
                }
            }

            return mobjRaiseMethod;
        }

        public override bool IsPrivate
        {
            get
            {
                var objAccssorMethod = GetAnyMethod();

                return objAccssorMethod != null
                    ? objAccssorMethod.IsPrivate
                    : false;
            }
        }

        public override bool IsProtected
        {
            get
            {
                var objAccssorMethod = GetAnyMethod();

                return objAccssorMethod != null
                    ? objAccssorMethod.IsProtected
                    : false;
            }
        }

        public override bool IsInternal
        {
            get
            {
                var objAccssorMethod = GetAnyMethod();

                return objAccssorMethod != null
                    ? objAccssorMethod.IsInternal
                    : false;
            }
        }

        public override bool IsProtectedInternal
        {
            get
            {
                var objAccssorMethod = GetAnyMethod();

                return objAccssorMethod != null
                    ? objAccssorMethod.IsProtectedInternal
                    : false;
            }
        }

        public override bool IsStatic
        {
            get
            {
                var objAccssorMethod = GetAnyMethod();

                return objAccssorMethod != null
                    ? objAccssorMethod.IsStatic
                    : false;
            }
        }

        public override DOMType DeclaringType
        {
            get { return mobjDeclaringType; }
        }
        #endregion
        #region IDOM Members

        public override object Instance
        {
            // Returns the raw Cecil EventDefinition, so code that casts Instance must expect
            // Mono.Cecil types rather than reflection ones.
            get { return mobjEvent; }
        }

        #endregion

        #region Overrides

        public override string ToString()
        {
            // The text comes from Cecil's own formatting of the definition.
            return mobjEvent.ToString();
        }

        #endregion
    }
}
