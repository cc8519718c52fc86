/*
 * Wraps an existing field so it can stand for a method's return value. Almost every member
 * forwards to the wrapped field, while OwnerElement and the code-context scope type report the
 * separately supplied return type instead. Member, type and missing-member lookups are passed to
 * the wrapped field through its IDOMCodeContext interface. Writing FieldType changes the wrapped
 * field itself, so every other holder of that field sees the change.
 */
using System;

namespace Gizmox.SoldeLia.Migration.Common
{
    /// <summary>
    /// Represents the return field for a method or function.
    /// </summary>
    internal class DOMReturnField : DOMField
    {
        /// <summary>
        /// The actual return field in the underlaying provider.
        /// </summary>
        private DOMField mobjReturnField;

        /// <summary>
        /// The actual return type.
        /// This return certain providers where the retunr type is not accesible.
        /// </summary>
        private DOMType mobjReturnType;

        /// <summary>
        /// Initializes a new instance of the <see cref="DOMReturnField"/> class.
        /// </summary>
        /// <param name="objReturnType">Type of the return.</param>
        /// <param name="objReturnField">The return field.</param>
        internal DOMReturnField(DOMType objReturnType, DOMField objReturnField)
            : base(objReturnField.DeclaringType)
        {
            // The base constructor reads objReturnField.DeclaringType before this body runs, so a
            // null field throws there. The return type is stored without any check.
            mobjReturnType = objReturnType;
            mobjReturnField = objReturnField;
        }

        /// <summary>
        /// The location and state flags below are read live from the wrapped field, so this wrapper
        /// reports that field's code file, line and column.
        /// </summary>
        public override int CodeColumn
        {
            get { return mobjReturnField.CodeColumn; }
        }

        public override object Instance
        {
            get { return mobjReturnField.Instance; }
        }

        public override string CodeFile
        {
            get { return mobjReturnField.CodeFile; }
        }

        public override int CodeLine
        {
            get { return mobjReturnField.CodeLine; }
        }

        public override bool IsImplied
        {
            get { return mobjReturnField.IsImplied; }
        }

        public override bool IsMapped
        {
            get { return mobjReturnField.IsMapped; }
        }

        public override bool IsMissing
        {
            get { return mobjReturnField.IsMissing; }
        }

        public override bool IsSource
        {
            get { return mobjReturnField.IsSource; }
        }

        public override DOMMappingSolution MappingSolution
        {
            get { return mobjReturnField.MappingSolution; }
        }

        public override bool IsCode
        {
            get { return mobjReturnField.IsCode; }
        }

        public override bool IsCommon
        {
            get { return mobjReturnField.IsCommon; }
        }

        public override string FullName
        {
            get { return mobjReturnField.FullName; }
        }

        protected override DOMResults GetContextMember(DOMMemberReference objMemberReference)
        {
            // These casts require the wrapped field to implement IDOMCodeContext. If it does not,
            // an InvalidCastException is thrown when the lookup runs, not when the wrapper is
            // built.
            return ((IDOMCodeContext)mobjReturnField).GetMember(objMemberReference);
        }

        protected override DOMMissingMember GetContextMissingMember(string strMemberName, DOMType[] arrTypeArguments)
        {
            return ((IDOMCodeContext)mobjReturnField).GetMissingMember(strMemberName, arrTypeArguments);
        }

        protected override DOMMissingMember GetContextMissingMethod(string strMethodName, DOMType[] arrParameters, DOMType[] arrTypeArguments)
        {
            return ((IDOMCodeContext)mobjReturnField).GetMissingMethod(strMethodName, arrParameters, arrTypeArguments);
        }

        protected override DOMType GetContextScopeType()
        {
            // This is the only context member that is not forwarded, so asking this wrapper for
            // its scope type gives the return type rather than the wrapped field's scope.
            return mobjReturnType;
        }

        protected override DOMResults GetContextType(DOMTypeReference objTypeReference)
        {
            return ((IDOMCodeContext)mobjReturnField).GetType(objTypeReference);
        }

        public override string ToDisplayString(bool blnDisplayOwner)
        {
            return mobjReturnField.ToDisplayString(blnDisplayOwner);
        }

        public override bool IsReportable
        {
            get { return mobjReturnField.IsReportable; }
        }

        /// <summary>
        /// Hash code and text both come from the wrapped field, so the wrapper hashes and prints
        /// exactly like the field it wraps.
        /// </summary>
        public override int GetHashCode()
        {
            return mobjReturnField.GetHashCode();
        }

        public override string ToString()
        {
            return mobjReturnField.ToString();
        }

        public override DOMType DeclaringType
        {
            // Read from the wrapped field on each access rather than from the value handed to the
            // base constructor.
            get { return mobjReturnField.DeclaringType; }
        }

        public override DOMType OwnerElement
        {
            // Owner is the supplied return type rather than the wrapped field's declaring type.
            get { return mobjReturnType; }
        }

        public override string Name
        {
            get { return mobjReturnField.Name; }
        }

        public override bool IsPrivate
        {
            get { return mobjReturnField.IsPrivate; }
        }

        public override bool IsFamily
        {
            get { return mobjReturnField.IsFamily; }
        }

        public override DOMType FieldType
        {
            get
            {
                return mobjReturnField.FieldType;
            }
            // The setter writes through to the wrapped field, so setting the type here changes it
            // for every other holder of that field. The return type reported by OwnerElement stays
            // the same.
            set
            {
                mobjReturnField.FieldType = value;
            }
        }

        public override bool IsPublic
        {
            get { return mobjReturnField.IsPublic; }
        }

        public override bool IsStatic
        {
            get { return mobjReturnField.IsStatic; }
        }
    }
}
