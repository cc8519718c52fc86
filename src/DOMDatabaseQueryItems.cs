/*
 * Parses and prints query-name patterns, and defines the query items a DOMDatabaseQuery is built
 * from, with a collection that finds items by content and a validator that binds generic
 * parameters to concrete types. A pattern string such as "%=Foo^%" becomes a DOMDatabaseQueryName
 * that holds the bare text plus DOMDatabaseQueryNameComparison flags. Converting it back to a
 * string rebuilds the same markers, and the type converter passes that string to the property
 * grid. Each query item keeps its parent query, an optional type Context and its own match
 * settings. Its Equals override compares these settings field by field, which lets
 * DOMDatabaseQueryItemCollection find an equivalent item. DOMDatabaseGenericTypeResultionValidator
 * keeps its bindings across ApplyResolution calls, so bindings made by earlier calls constrain
 * later ones for the life of the instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing.Design;
using System.ComponentModel;

namespace Gizmox.SoldeLia.Migration.Common {
    /// <summary>
    /// A query name with its comparison settings.
    /// </summary>
    [TypeConverter(typeof(DOMDatabaseQueryName.DOMDatabaseQueryNameTypeConverter))]
    internal class DOMDatabaseQueryName {

        #region Internal Members
        
        /// <summary>
        /// the underlying value.
        /// </summary>
        private readonly string mstrValue;

        /// <summary>
        /// the comparison.
        /// </summary>
        private readonly DOMDatabaseQueryNameComparison menmComparison;

        /// <summary>
        /// Initialize a new DOMDatabaseQueryName
        /// </summary>
        /// <param name="strValue">the value of the query name.</param>
        /// <param name="enmComparison">the comparison to use.</param>
        public DOMDatabaseQueryName(string strValue, DOMDatabaseQueryNameComparison enmComparison) {
            // Null or empty text is rejected, so every instance has a non-empty Value. The
            // implicit string conversion returns null for empty input rather than calling this
            // constructor.
            if (string.IsNullOrEmpty(strValue)) {
                throw new ArgumentOutOfRangeException("strValue", "The comparison name value is invalid.");                
            }

            this.mstrValue = strValue;
            this.menmComparison = enmComparison;
        }

        /// <summary>
        /// Initialize the query name tokenizer.
        /// </summary>
        /// <param name="strValue">the query name string value to tokenize.</param>
        /// <returns>a tokenized query name.</returns>
        public static implicit operator DOMDatabaseQueryName(string strValue) {

            // Markers are removed in a fixed order: first the surrounding '%' wildcards, then one
            // leading accessor sign, then a trailing '^'. For "%=Foo^%" this gives "=Foo^", then
            // "Foo^", then "Foo", with Contains, AddSetPrefix and IgnoreCase set. Text made only
            // of markers, such as "%", trims to empty, and the constructor then throws.
            if (!string.IsNullOrEmpty(strValue)) {

                // Normal is the starting value and any flags found below are OR-ed onto it. If
                // none are found the value stays Normal, and the string conversion then prints the
                // text back unchanged.
                DOMDatabaseQueryNameComparison enmComparison = DOMDatabaseQueryNameComparison.Normal;
                // Both ends are tested before trimming because Trim removes every '%' at either
                // end. The two results later choose between Contains, StartsWith and EndsWith.
                bool blnTrimEnd = strValue.EndsWith("%");
                bool blnTrimStart = strValue.StartsWith("%");

                if (blnTrimEnd || blnTrimStart) {
                    // Trim removes runs as well as single characters, so "%%Foo%" also becomes
                    // "Foo" and is read as Contains.
                    strValue = strValue.Trim(new char[] { '%' });
                }

                // Only the first character decides which accessor flag is set, so at most one of
                // these four is true.
                bool blnAddSetPrefix = strValue.StartsWith("=");
                bool blnAddGetPrefix = strValue.StartsWith("?");
                bool blnAddAddPrefix = strValue.StartsWith("+");
                bool blnAddRemovePrefix = strValue.StartsWith("-");

                if (blnAddGetPrefix || blnAddSetPrefix || blnAddRemovePrefix || blnAddAddPrefix) {
                    // Trim works on both ends and removes any mix of the four signs, not only the
                    // one that set the flag.
                    strValue = strValue.Trim(new char[] { '?', '=', '-', '+' });
                }

                // The case marker is read only at the end, after the wildcards and signs are gone.
                // In "Foo^%" the '%' is removed first, and "Foo^" then yields IgnoreCase.
                bool blnIgnoreCase = strValue.EndsWith("^");

                if (blnIgnoreCase) {
                    // Every '^' at either end is removed, so a leading '^' also goes, although
                    // only a trailing one sets IgnoreCase.
                    strValue = strValue.Trim(new char[] { '^'});
                    enmComparison |= DOMDatabaseQueryNameComparison.IgnoreCase;
                }

                // A trailing '%' means the name starts with the text, a leading '%' means it ends
                // with it, and both mean Contains. The three are exclusive here. For "Get%" the
                // result is "Get" with StartsWith, and for "%Changed" it is "Changed" with
                // EndsWith.
                if (blnTrimEnd && blnTrimStart != false) {
                    enmComparison |= DOMDatabaseQueryNameComparison.Contains;
                }
                else if (blnTrimEnd) {
                    enmComparison |= DOMDatabaseQueryNameComparison.StartsWith;
                }
                else if (blnTrimStart) {
                    enmComparison |= DOMDatabaseQueryNameComparison.EndsWith;
                }

                // Unlike the wildcard choice, the accessor flags are separate tests. Because only
                // the first character was examined, at most one of them is added.
                if (blnAddSetPrefix) {
                    enmComparison |= DOMDatabaseQueryNameComparison.AddSetPrefix;
                }

                if (blnAddGetPrefix) {
                    enmComparison |= DOMDatabaseQueryNameComparison.AddGetPrefix;
                }

                if (blnAddAddPrefix) {
                    enmComparison |= DOMDatabaseQueryNameComparison.AddAddPrefix;
                }

                if (blnAddRemovePrefix) {
                    enmComparison |= DOMDatabaseQueryNameComparison.AddRemovePrefix;
                }

                return new DOMDatabaseQueryName(strValue, enmComparison);
            }
            else {
                // No text means no name, which a query reads as not set.
                return null;
            }
        }

        /// <summary>
        /// Gets the underlying value.
        /// </summary>
        public string Value {
            get {
                return this.mstrValue;
            }
        }

        /// <summary>
        /// Gets the underlying comparison.
        /// </summary>
        public DOMDatabaseQueryNameComparison Comparison {
            get {
                return this.menmComparison;
            }
        }

        /// <summary>
        /// Convert to a string.
        /// </summary>
        /// <param name="objValue">the item to convert.</param>
        /// <returns>the result string value.</returns>
        public static implicit operator string(DOMDatabaseQueryName objValue) {

            // Reverses the implicit parse. A Normal name prints as its bare text, and any flags
            // rebuild the markers around it so the result parses back to the same Value and
            // Comparison.
            string strResult = "";

            if (objValue != null) {
                DOMDatabaseQueryNameComparison enmComparison = objValue.Comparison;
                string strValue = objValue.Value;

                // This is an exact comparison with Normal, so any flag, including IgnoreCase
                // alone, takes the marker-building path below.
                if (enmComparison == DOMDatabaseQueryNameComparison.Normal) {
                    return strValue;
                }

                // Each flag is tested by masking, so combined values such as Contains with
                // IgnoreCase are read correctly.
                bool blnIgnoreCase = (enmComparison & DOMDatabaseQueryNameComparison.IgnoreCase) == DOMDatabaseQueryNameComparison.IgnoreCase;
                bool blnContains = (enmComparison & DOMDatabaseQueryNameComparison.Contains) == DOMDatabaseQueryNameComparison.Contains;
                bool blnStartsWith = (enmComparison & DOMDatabaseQueryNameComparison.StartsWith) == DOMDatabaseQueryNameComparison.StartsWith;
                bool blnEndsWith = (enmComparison & DOMDatabaseQueryNameComparison.EndsWith) == DOMDatabaseQueryNameComparison.EndsWith;
                bool blnAddSetPrefix = (enmComparison & DOMDatabaseQueryNameComparison.AddSetPrefix) == DOMDatabaseQueryNameComparison.AddSetPrefix;
                bool blnAddGetPrefix = (enmComparison & DOMDatabaseQueryNameComparison.AddGetPrefix) == DOMDatabaseQueryNameComparison.AddGetPrefix;
                bool blnAddAddPrefix = (enmComparison & DOMDatabaseQueryNameComparison.AddAddPrefix) == DOMDatabaseQueryNameComparison.AddAddPrefix;
                bool blnAddRemovePrefix = (enmComparison & DOMDatabaseQueryNameComparison.AddRemovePrefix) == DOMDatabaseQueryNameComparison.AddRemovePrefix;

                StringBuilder sbdResult = new StringBuilder();

                // The leading '%' belongs to Contains and EndsWith and the trailing '%' to
                // Contains and StartsWith. This mirrors the parse, where a leading '%' alone meant
                // EndsWith.
                if (blnContains || blnEndsWith) {
                    sbdResult.Append("%");
                }

                // Signs are written in the order +, -, =, ?. If several flags are set they all
                // appear, but parsing that string back sets only the flag of the first sign.
                if (blnAddAddPrefix) {
                    sbdResult.Append("+");
                }

                if (blnAddRemovePrefix) {
                    sbdResult.Append("-");
                }

                if (blnAddSetPrefix) {
                    sbdResult.Append("=");
                }

                if (blnAddGetPrefix) {
                    sbdResult.Append("?");
                }

                // Worked example: Value "Foo" with Contains, AddSetPrefix and IgnoreCase prints
                // "%", "=", "Foo", "^", "%" in turn, giving "%=Foo^%".
                sbdResult.Append(strValue);

                if (blnIgnoreCase) {
                    sbdResult.Append("^");
                }

                if (blnContains || blnStartsWith) {
                    sbdResult.Append("%");
                }

                strResult = sbdResult.ToString();
            }
            else {
                // A null name prints as "[NotSet]", the same placeholder used by the cast and
                // assignable items. Parsing that text back gives a Normal name whose Value is
                // "[NotSet]", not null.
                strResult = "[NotSet]";
            }

            return strResult;
        }

        #region DOMDatabaseQueryNameTypeConverter Class

        /// <summary>
        /// Provides a <see cref="TypeConverter"/> for the <see cref="DOMDatabaseQueryName"/> class.
        /// </summary>        
        internal class DOMDatabaseQueryNameTypeConverter : TypeConverter {

            /// <summary>
            /// Strings are accepted from the property grid, and other source types defer to the
            /// base TypeConverter.
            /// </summary>
            public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {
                if (sourceType == typeof(string)) {
                    return true;
                }

                return base.CanConvertFrom(context, sourceType);
            }

            /// <summary>
            /// Uses the implicit string operator, so the grid shows names with their markers. A
            /// null value fails the as-cast and falls through to the base conversion.
            /// </summary>
            public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) {

                if (destinationType == typeof(string)) {
                    DOMDatabaseQueryName objQueryName = value as DOMDatabaseQueryName;

                    if (objQueryName != null) {
                        return (string)objQueryName;
                    }
                }

                return base.ConvertTo(context, culture, value, destinationType);
            }

            /// <summary>
            /// Convert from a string value.
            /// </summary>
            /// <param name="context">The type descriptor context.</param>
            /// <param name="culture">The cultrue.</param>
            /// <param name="value">The value.</param>
            /// <returns>a new <see cref="DOMDatabaseQueryName"/> from the given string value.</returns>
            public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value) {                

                if (value is string) {
                    // Goes through the implicit parse. An empty string therefore comes back as
                    // null, an unset name, and text made only of markers throws from the
                    // constructor.
                    return (DOMDatabaseQueryName)((string)value);
                }

                return base.ConvertFrom(context, culture, value);
            }

            /// <summary>
            /// Paired with ConvertTo: only the string direction is handled here, and everything
            /// else goes to the base class.
            /// </summary>
            public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
                if (destinationType == typeof(string)) {
                    return true;
                }

                return base.CanConvertTo(context, destinationType);
            }
        }
        #endregion

        #endregion
    }

    /// <summary>
    /// A common query element.
    /// </summary>
    internal abstract class DOMDatabaseQueryElement: IDOMDatabaseQueryElement {
        #region Internal Members
        
        /// <summary>
        /// the database query.
        /// </summary>
        private readonly DOMDatabaseQuery mobjDatabaseQuery;

        /// <summary>
        /// the user tag.
        /// </summary>
        private Object mobjTag;

        /// <summary>
        /// Gets the display name.
        /// </summary>
        [Browsable(false)]
        protected abstract string DisplayName { get; }

        /// <summary>
        /// Gets the display value.
        /// </summary>
        [Browsable(false)]
        protected abstract string DisplayValue { get; }

        /// <summary>
        /// Initialize a new <see cref="DOMDatabaseQueryElement"/>.
        /// </summary>
        /// <param name="objDatabaseQuery">the parent database query.</param>
        protected DOMDatabaseQueryElement(DOMDatabaseQuery objDatabaseQuery) {
            // The query is stored as given, with no null check. Database reads through it, so a
            // null query makes that property throw.
            this.mobjDatabaseQuery = objDatabaseQuery;
        }

        /// <summary>
        /// Gets the parent database.
        /// </summary>
        [Browsable(false)]
        public DOMDatabase Database {
            // Not cached: each read asks the parent query, so it reflects whatever Database that
            // query reports at the time.
            get {
                return this.mobjDatabaseQuery.Database;
            }
        }

        /// <summary>
        /// Gets the parent database query.
        /// </summary>
        [Browsable(false)]
        public DOMDatabaseQuery Query {
            get {
                return this.mobjDatabaseQuery;
            }
        }

        /// <summary>
        /// Gets or sets the user tag.
        /// </summary>
        [Browsable(false)]
        [Category("3) User Definied")]
        [Description("Provides a user defined property for relating query items.")]
        [TypeConverter(typeof(StringConverter))]   
        public Object Tag {
            get {
                return this.mobjTag;
            }
            set {
                this.mobjTag = value;
            }
        }
        
        /// <summary>
        /// Convert to string.
        /// </summary>
        /// <returns>the element display name.</returns>
        public override string ToString() {
            // Prints the value first and the kind in parentheses. For example, a type-name item
            // with Namespace "System" and Name "Str%" prints "System.Str% (Type Name)".
            return string.Format("{0} ({1})", this.DisplayValue, this.DisplayName);
        }
        #endregion

        #region IDOMDatabaseQueryElement Members
        /// <summary>
        /// Implemented explicitly, so it is visible only through IDOMDatabaseQueryElement. Elements
        /// built on this class report false here.
        /// </summary>
        bool IDOMDatabaseQueryElement.IsQuery {
            get {
                return false;
            }
        }
        #endregion
    }

    /// <summary>
    /// A common query item.
    /// </summary>
    internal abstract class DOMDatabaseQueryItem : DOMDatabaseQueryElement {
        #region Internal Members
        
        /// <summary>
        /// the query context.
        /// </summary>
        private DOMDatabaseType mobjContext;        

        /// <summary>
        /// Initialize a new Query Item.
        /// </summary>
        protected DOMDatabaseQueryItem(DOMDatabaseQuery objDatabaseQuery):base(objDatabaseQuery) {
        }

        /// <summary>
        /// Gets a value indicating if this query item is inheritable from parent query items.
        /// </summary>
        [Browsable(false)]
        public virtual bool IsInheritable {
            // Items are inheritable from parent query items unless a subclass overrides this. The
            // type-name item does so and returns false. Every Equals override below includes this
            // value in its comparison.
            get {
                return true;
            }
        }

        /// <summary>
        /// Gets or sets the context of this query item.
        /// </summary>
        [Category("3) Context")]
        [Description("Results should be visible for the given type context.")]
        public DOMDatabaseType Context {
            get {
                // Null means no context. The Equals overrides treat two null contexts as equal and
                // otherwise call Context.Equals on the left-hand item.
                return this.mobjContext;
            }
            set {
                this.mobjContext = value;
            }
        }

        /// <summary>
        /// Compares two lists as unordered collections of the same size: every element of objList1
        /// must have an Equals match somewhere in objList2. Matches are not consumed, so duplicates
        /// are not counted, and [a, a, b] against [a, b, b] returns true. Either list being null,
        /// even both, returns false, and a null element in objList1 throws at the Equals call.
        /// </summary>
        public bool CompareCollection<T>(List<T> objList1, List<T> objList2) {

            if (objList1 != null && objList2 != null && objList1.Count == objList2.Count) {
                foreach (T obj1 in objList1) {
                    object obj2 = obj1;
                    bool blnContains = false;

                    foreach (T objItem2 in objList2) {
                        object objItem1 = objItem2;

                        // The element's Equals(object) override decides each match, so query items
                        // are compared by their settings.
                        if (obj2.Equals(objItem1)) {
                            blnContains = true;
                            break;
                        }
                    }

                    if (!blnContains) {
                        return false;
                    }
                }

                // Every element found a partner, and since the counts are equal the lists are
                // treated as matching. Two empty lists also reach this line and return true.
                return true;
            }

            return false;
        }
        #endregion
    }
    
    /// <summary>
    /// Represents a collection of <see cref="DOMDatabaseQueryItem"/>.
    /// </summary>
    internal class DOMDatabaseQueryItemCollection : IEnumerable<DOMDatabaseQueryItem> {
        #region Internal Members
        
        /// <summary>
        /// the underlying query item collection.
        /// </summary>
        private readonly List<DOMDatabaseQueryItem> mobjQueryItems = new List<DOMDatabaseQueryItem>();

        /// <summary>
        /// Add a query item to the collection.
        /// </summary>
        /// <param name="objQueryItem">the query item to add.</param>
        internal void AddQueryItem(DOMDatabaseQueryItem objQueryItem) {
            // There is no duplicate check, so equal items can be added twice, and the lookups
            // below then find the first one.
            this.mobjQueryItems.Add(objQueryItem);
        }

        /// <summary>
        /// Check if the collection contains the given query item.
        /// </summary>
        /// <param name="objQueryItem">the query item to check.</param>
        /// <returns>value indicating if the given query is in this collection.</returns>
        internal bool Containes(DOMDatabaseQueryItem objQueryItem) {

            // Matches by each item's Equals override rather than by reference, so a newly built
            // item with the same settings counts as contained. The stored item is the receiver, so
            // its class's override runs.
            foreach (DOMDatabaseQueryItem objQueryItemIN in this.mobjQueryItems) {
                if (objQueryItemIN.Equals(objQueryItem)) {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Gets the query item equals to the given query item.
        /// </summary>
        /// <param name="objQueryItem">the query item to get.</param>
        /// <returns>the query item.</returns>
        internal DOMDatabaseQueryItem GetQueryItem(DOMDatabaseQueryItem objQueryItem) {

            // Returns the stored instance that equals the argument, so the caller gets the held
            // object, with its Tag, instead of its own copy. Returns null when nothing matches.
            foreach (DOMDatabaseQueryItem objQueryItemIN in this.mobjQueryItems) {
                if (objQueryItemIN.Equals(objQueryItem)) {
                    return objQueryItemIN;
                }
            }

            return null;
        }

        #region IEnumerable<DOMDatabaseQueryItem> Members

        /// <summary>
        /// Gets an enumerator.
        /// </summary>
        /// <returns>the enumerator.</returns>
        public IEnumerator<DOMDatabaseQueryItem> GetEnumerator() {
            // Enumerates the live list, so adding an item during a foreach makes List's enumerator
            // throw InvalidOperationException.
            return this.mobjQueryItems.GetEnumerator();
        }
        #endregion

        #region IEnumerable Members

        /// <summary>
        /// Gets an enumerator.
        /// </summary>
        /// <returns>the enumerator.</returns>
        IEnumerator IEnumerable.GetEnumerator() {
            return this.mobjQueryItems.GetEnumerator();
        }
        #endregion
        #endregion
    }

    /// <summary>
    /// A <see cref="DOMDatabaseType"/> query item type that matches a <see cref="DOMDatabaseType"/>.
    /// </summary>
    internal class DOMDatabaseTypeNameQueryItem : DOMDatabaseQueryItem {
        #region Internal Members
        
        /// <summary>
        /// the namespace.
        /// </summary>
        private DOMDatabaseQueryName mobjNamespace;

        /// <summary>
        /// the type name.
        /// </summary>
        private DOMDatabaseQueryName mobjName;

        /// <summary>
        /// Gets the display name.
        /// </summary>
        protected override string DisplayName {
            get {
                return "Type Name";
            }
        }

        /// <summary>
        /// Gets a value indicating if this query is inheritable.
        /// </summary>        
        public override bool IsInheritable {
            // Type-name items are not inheritable from parent query items. This is the only
            // override of the base default of true among the shown items.
            get {
                return false;
            }
        }

        /// <summary>
        /// Gets the display value.
        /// </summary>
        protected override string DisplayValue {
            // Each part goes through the implicit string operator, so markers are shown and an
            // unset part reads "[NotSet]", as in "[NotSet].Foo%".
            get {
                return string.Format("{0}.{1}", (string)this.mobjNamespace, (string)this.mobjName);
            }
        }

        /// <summary>
        /// Initialize a new DOMDatabaseTypeNameQueryItem
        /// </summary>
        public DOMDatabaseTypeNameQueryItem(DOMDatabaseQuery objDatabaseQuery): base(objDatabaseQuery) {
        }

        /// <summary>
        /// Uses the same marker syntax as Name. In code, assigning a string here parses it through
        /// the implicit operator, so an empty string stores null.
        /// </summary>
        [Category("1) Signiture")]
        [Description("The required type namespace.")]
        public DOMDatabaseQueryName Namespace {
            get {
                return this.mobjNamespace;
            }
            set {
                this.mobjNamespace = value;
            }
        }

        /// <summary>
        /// Null means unset and prints "[NotSet]" in DisplayValue and ToString.
        /// </summary>
        [Category("1) Signiture")]
        [Description("The required type name.")]
        public DOMDatabaseQueryName Name {
            get {
                return this.mobjName;
            }
            set {
                this.mobjName = value;
            }
        }

        /// <summary>
        /// Two type-name items are equal when their printed pattern, context and inheritability
        /// agree and their Name and Namespace compare equal with ==. DisplayName is fixed for this
        /// class, so that test always passes once the cast succeeds.
        /// </summary>
        public override bool Equals(object obj) {

            DOMDatabaseTypeNameQueryItem objTypeNameQuery = obj as DOMDatabaseTypeNameQueryItem;

            if (objTypeNameQuery != null) {
                if (this.DisplayName == objTypeNameQuery.DisplayName && this.DisplayValue == objTypeNameQuery.DisplayValue) {
                    if ((this.Context == null && objTypeNameQuery.Context == null) || (this.Context != null && this.Context.Equals(objTypeNameQuery.Context))) {
                        if (this.IsInheritable == objTypeNameQuery.IsInheritable) {
                            if (this.Name == objTypeNameQuery.Name) {
                                if (this.Namespace == objTypeNameQuery.Namespace) {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }

        #endregion
    }

    /// <summary>
    /// A <see cref="DOMDatabaseType"/> query item that matched type members.
    /// </summary>
    internal class DOMDatabaseMemberQueryItem : DOMDatabaseQueryItem {

        #region Internal Members
        
        /// <summary>
        /// the member type.
        /// </summary>
        private DOMDatabaseType mobjMemberType;

        /// <summary>
        /// the member name.
        /// </summary>
        private DOMDatabaseQueryName mobjName;

        /// <summary>
        /// the read access value.
        /// </summary>
        private bool mblnCanRead;

        /// <summary>
        /// the static / instance value.
        /// </summary>
        private bool mblnIsStatic;

        /// <summary>
        /// the ignore is static flag.
        /// </summary>
        private bool mblnIgnoreIsStatic;

        /// <summary>
        /// the ignore member type flag.
        /// </summary>
        private bool mblnIgnoreMemberType;

        /// <summary>
        /// the write access value.
        /// </summary>
        private bool mblnCanWrite;

        /// <summary>
        /// the ignore can read flag.
        /// </summary>
        private bool mblnIgnoreCanRead;

        /// <summary>
        /// the ignore can write value.
        /// </summary>
        private bool mblnIgnoreCanWrite;

        /// <summary>
        /// Gets the display name.
        /// </summary>
        protected override string DisplayName {
            get {
                return "Member";
            }
        }

        /// <summary>
        /// Gets the display value.
        /// </summary>
        protected override string DisplayValue {
            // Converted through the implicit operator, so the printed pattern includes its markers
            // and an unset name shows "[NotSet]".
            get {
                return this.mobjName;
            }
        }

        /// <summary>
        /// Initialize a new DOMDatabaseMemberQueryItem.
        /// </summary>
        public DOMDatabaseMemberQueryItem(DOMDatabaseQuery objDatabaseQuery):base(objDatabaseQuery) {
        }

        /// <summary>
        /// Initialize a new DOMDatabaseMemberQueryItem.
        /// </summary>
        /// <param name="objDatabaseQuery">the parent database query.</param>
        /// <param name="objName">the member name.</param>
        /// <param name="objMemberType">the member type.</param>
        /// <param name="blnCanRead">can read value.</param>
        /// <param name="blnCanWrite">can write value.</param>
        internal DOMDatabaseMemberQueryItem(DOMDatabaseQuery objDatabaseQuery, DOMDatabaseQueryName objName, DOMDatabaseType objMemberType, bool blnCanRead, bool blnCanWrite) : base(objDatabaseQuery) {
            // This constructor sets only name, type and access. IsStatic, every ignore flag and
            // Context keep their defaults of false and null.
            this.mobjName = objName;
            this.mobjMemberType = objMemberType;
            this.mblnCanRead = blnCanRead;
            this.mblnCanWrite = blnCanWrite;
        }

        /// <summary>
        /// Null leaves the member type unset. Equals compares it with == alongside the ignore flag.
        /// </summary>
        [Category("1) Signiture")]
        [Description("The required member type (return value).")]
        public DOMDatabaseType MemberType {
            get {
                return this.mobjMemberType;
            }
            set {
                this.mobjMemberType = value;
            }
        }

        [Category("1) Signiture")]
        [Description("The required member name.")]
        public DOMDatabaseQueryName Name {
            get {
                return this.mobjName;
            }
            set {
                this.mobjName = value;
            }
        }

        [Category("1) Signiture")]
        [Description("The required member read access value.")]
        public bool CanRead {
            get {
                return this.mblnCanRead;
            }
            set {
                this.mblnCanRead = value;
            }
        }

        [Category("1) Signiture")]
        [Description("The required member write access value.")]
        public bool CanWrite {
            get {
                return this.mblnCanWrite;
            }
            set {
                this.mblnCanWrite = value;
            }
        }

        /// <summary>
        /// Stored separately from IgnoreIsStatic, and Equals compares both, so items that differ
        /// only in an ignored flag are still unequal.
        /// </summary>
        [Category("1) Signiture")]
        [Description("The required member declaring method (static / instance).")]
        public bool IsStatic {
            get {
                return this.mblnIsStatic;
            }
            set {
                this.mblnIsStatic = value;
            }
        }

        [Category("2) Ignore Settings")]
        [Description("Ignore the required member declaring method (static / instance).")]
        public bool IgnoreIsStatic {
            get {
                return this.mblnIgnoreIsStatic;
            }
            set {
                this.mblnIgnoreIsStatic = value;
            }
        }

        [Category("2) Ignore Settings")]
        [Description("Ignore the required member type (return value).")]
        public bool IgnoreMemberType {
            get {
                return this.mblnIgnoreMemberType;
            }
            set {
                this.mblnIgnoreMemberType = value;
            }
        }

        [Category("2) Ignore Settings")]
        [Description("Ignore the is the member is readable test.")]
        public bool IgnoreCanRead {
            get {
                return this.mblnIgnoreCanRead;
            }
            set {
                this.mblnIgnoreCanRead = value;
            }
        }

        [Category("2) Ignore Settings")]
        [Description("Ignore the is the member is writeable test.")]
        public bool IgnoreCanWrite {
            get {
                return this.mblnIgnoreCanWrite;
            }
            set {
                this.mblnIgnoreCanWrite = value;
            }
        }

        /// <summary>
        /// Equality requires every access, static and ignore flag, the member type, the context and
        /// inheritability to match. The name is checked twice: DisplayValue compares the printed
        /// pattern with its markers, and the Value test compares only the bare text. The as-cast
        /// also accepts subclasses such as the indexer item.
        /// </summary>
        public override bool Equals(object obj) {

            DOMDatabaseMemberQueryItem objMemberQuery = obj as DOMDatabaseMemberQueryItem;

            if (objMemberQuery != null) {
                if (this.CanRead == objMemberQuery.CanRead && this.CanWrite == objMemberQuery.CanWrite) {
                    if ((this.Context == null && objMemberQuery.Context == null) || (this.Context != null && this.Context.Equals(objMemberQuery.Context))) {
                        if (this.DisplayName == objMemberQuery.DisplayName && this.DisplayValue == objMemberQuery.DisplayValue && this.IgnoreCanRead == objMemberQuery.IgnoreCanRead) {
                            if (this.IgnoreCanWrite == objMemberQuery.IgnoreCanWrite && this.IgnoreIsStatic == objMemberQuery.IgnoreIsStatic && this.IgnoreMemberType == objMemberQuery.IgnoreMemberType) {
                                if (this.IsInheritable == objMemberQuery.IsInheritable && this.IsStatic == objMemberQuery.IsStatic && this.MemberType == objMemberQuery.MemberType) {
                                    // Value strings compare by content, so separately parsed names
                                    // with the same text match here, and a null name on both sides
                                    // gives null == null. Their comparison flags were already
                                    // compared through DisplayValue.
                                    if ((this.Name == null ? null : this.Name.Value) == (objMemberQuery.Name == null ? null : objMemberQuery.Name.Value)) {
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return false;
        }
        #endregion
    }
    
    /// <summary>
    /// A <see cref="DOMDatabaseType"/> query item that matches a type which can be cast to the <see cref="CastToType"/>.
    /// </summary>
    internal class DOMDatabaseCastQueryItem : DOMDatabaseQueryItem {
        
        /// <summary>
        /// the cast to type.
        /// </summary>
        private DOMDatabaseType mobjCastToType;

        /// <summary>
        /// Gets the display name.
        /// </summary>
        protected override string DisplayName {
            get {
                return "Cast";
            }
        }

        /// <summary>
        /// Gets the display value.
        /// </summary>
        protected override string DisplayValue {
            get {
                // Shows only the target type's Name, or "[NotSet]" when no target is set. Equals
                // compares this text through DisplayValue.
                return this.mobjCastToType != null ? this.mobjCastToType.Name : "[NotSet]";
            }
        }

        /// <summary>
        /// Initialize a new <see cref="DOMDatabaseCastQueryItem"/>.
        /// </summary>
        public DOMDatabaseCastQueryItem(DOMDatabaseQuery objDatabaseQuery) : base(objDatabaseQuery) {
        }

        /// <summary>
        /// Initialize a new DOMDatabaseCastQueryItem.
        /// </summary>
        /// <param name="objDatabaseQuery">the parent database query.</param>        
        /// <param name="objCastToType">the query type.</param>        
        internal DOMDatabaseCastQueryItem(DOMDatabaseQuery objDatabaseQuery, DOMDatabaseType objCastToType): base(objDatabaseQuery) {
            this.mobjCastToType = objCastToType;
        }

        /// <summary>
        /// The type a matching type must be castable to. Equals compares it with ==, and also by
        /// Name through DisplayValue.
        /// </summary>
        [Category("Type")]
        [Description("The type should be able to cast to this type.")]
        public DOMDatabaseType CastToType {
            get {
                return this.mobjCastToType;
            }
            set {
                this.mobjCastToType = value;
            }
        }

        /// <summary>
        /// Two cast items are equal when target, context and inheritability agree. DisplayName is
        /// constant for the class, and DisplayValue only repeats the target's Name.
        /// </summary>
        public override bool Equals(object obj) {

            DOMDatabaseCastQueryItem objCastQuery = obj as DOMDatabaseCastQueryItem;

            if (objCastQuery != null) {
                if (this.CastToType == objCastQuery.CastToType) {
                    if ((this.Context == null && objCastQuery.Context == null) || (this.Context != null && this.Context.Equals(objCastQuery.Context))) {
                        if (this.DisplayName == objCastQuery.DisplayName && this.DisplayValue == objCastQuery.DisplayValue && this.IsInheritable == objCastQuery.IsInheritable) {                            
                            return true;
                        }
                    }
                }
            }

            return false;
        }
    }

    /// <summary>
    /// A <see cref="DOMDatabaseType"/> query item that matched an indexer member.
    /// </summary>
    internal class DOMDatabaseIndexerMemberQueryItem : DOMDatabaseMemberQueryItem {

        /// <summary>
        /// the ignore parameters flag.
        /// </summary>
        private bool mblnIgnoreParameters;

        /// <summary>
        /// the ignore parameters type flag.
        /// </summary>
        private bool mblnIgnoreParametersType;

        /// <summary>
        /// the ignore parameters direction flag.
        /// </summary>
        private bool mblnIgnoreDirection;

        /// <summary>
        /// the indexer parameters.
        /// </summary>
        private List<DOMDatabaseIndexerParameterQuery> mobjParameters = new List<DOMDatabaseIndexerParameterQuery>();

        /// <summary>
        /// Initialize a new DOMDatabaseIndexerMemberQueryItem.
        /// </summary>
        public DOMDatabaseIndexerMemberQueryItem(DOMDatabaseQuery objDatabaseQuery): base(objDatabaseQuery) {
        }

        /// <summary>
        /// The indexer type is passed on as the member type, so it appears as MemberType. The
        /// parameter list starts empty.
        /// </summary>
        internal DOMDatabaseIndexerMemberQueryItem(DOMDatabaseQuery objDatabaseQuery, DOMDatabaseQueryName objName, DOMDatabaseType objIndexerType, bool blnCanRead, bool blnCanWrite): base(objDatabaseQuery, objName, objIndexerType, blnCanRead, blnCanWrite) {

        }

        /// <summary>
        /// There is no setter, so every change goes into this list instance, and Equals compares it
        /// as an unordered collection of equal size.
        /// </summary>
        [Category("1) Signiture")]
        [Description("The required indexer parameters.")]
        [Editor(typeof(DOMDatabaseQueryElementCollectionEditor), typeof(UITypeEditor))]
        public List<DOMDatabaseIndexerParameterQuery> Parameters {
            get {
                return this.mobjParameters;
            }
        }

        [Category("2) Ignore Settings")]
        [Description("Ignore the required indexer paraemters.")]
        public bool IgnoreParameters {
            get {
                return this.mblnIgnoreParameters;
            }
            set {
                this.mblnIgnoreParameters = value;
            }
        }

        [Category("2) Ignore Settings")]
        [Description("Ignore the required indexer paraemters types but not the parmeter count.")]
        public bool IgnoreParametersType {
            get {
                return this.mblnIgnoreParametersType;
            }
            set {
                this.mblnIgnoreParametersType = value;
            }
        }

        [Category("2) Ignore Settings")]
        [Description("Ignore the direction parameter.")]
        public bool IgnoreDirection {
            get {
                return this.mblnIgnoreDirection;
            }
            set {
                this.mblnIgnoreDirection = value;
            }
        }

        /// <summary>
        /// Builds on the member comparison and then requires the two parameter lists to match
        /// through CompareCollection. The three ignore flags declared in this class are not part of
        /// the comparison.
        /// </summary>
        public override bool Equals(object obj) {

            DOMDatabaseIndexerMemberQueryItem objIndexerQuery = obj as DOMDatabaseIndexerMemberQueryItem;

            // base.Equals accepts any DOMDatabaseMemberQueryItem, so the null test on
            // objIndexerQuery is what rejects a plain member item here.
            if (base.Equals(obj) && objIndexerQuery != null) {
                if (this.CompareCollection<DOMDatabaseIndexerParameterQuery>(this.Parameters, objIndexerQuery.Parameters)) {
                    return true;
                }
            }

            return false;
        }
    }

    /// <summary>
    /// A <see cref="DOMDatabaseType"/> query item for queing for a specific list of type arguments.
    /// </summary>
    internal class DOMDatabaseTypeArgumentsQueryItem: DOMDatabaseQueryItem {

        /// <summary>
        /// the type arguments.
        /// </summary>
        private DOMDatabaseType[] marrTypeArguments;

        /// <summary>
        /// Initialize a new DOMDatabaseTypeArgumentsQueryItem.
        /// </summary>
        public DOMDatabaseTypeArgumentsQueryItem(DOMDatabaseQuery objDatabaseQuery): base(objDatabaseQuery) {
        }

        /// <summary>
        /// The array reference is stored as passed, so later changes to the caller's array elements
        /// show through TypeArguments.
        /// </summary>
        internal DOMDatabaseTypeArgumentsQueryItem(DOMDatabaseQuery objDatabaseQuery, DOMDatabaseType[] objTypeArguments) : base(objDatabaseQuery) {
            this.marrTypeArguments = objTypeArguments;
        }

        [Category("Type")]
        [Description("The required type should accept the following generic arguments.")]
        public DOMDatabaseType[] TypeArguments {
            get {
                return this.marrTypeArguments;
            }
            set {
                this.marrTypeArguments = value;
            }
        }

        /// <summary>
        /// Empty, so ToString prints just the count with empty parentheses, for example "2 ()".
        /// </summary>
        protected override string DisplayName {
            get {
                return "";
            }
        }

        /// <summary>
        /// A null array and an empty one both print "0".
        /// </summary>
        protected override string DisplayValue {
            get {
                return this.marrTypeArguments != null ? this.marrTypeArguments.Length.ToString() : "0";
            }
        }

        /// <summary>
        /// Equality looks at context, inheritability and the argument count printed by
        /// DisplayValue. The types inside TypeArguments are not compared, so two items with two
        /// arguments each are equal whatever those arguments are.
        /// </summary>
        public override bool Equals(object obj) {

            DOMDatabaseTypeArgumentsQueryItem objArgumentsQuery = obj as DOMDatabaseTypeArgumentsQueryItem;

            if (objArgumentsQuery != null) {
                if ((this.Context == null && objArgumentsQuery.Context == null) || (this.Context != null && this.Context.Equals(objArgumentsQuery.Context))) {
                    if (this.DisplayName == objArgumentsQuery.DisplayName && this.DisplayValue == objArgumentsQuery.DisplayValue && this.IsInheritable == objArgumentsQuery.IsInheritable) {
                        return true;
                    }
                }
            }

            return false;
        }
    }

    /// <summary>
    /// A <see cref="DOMDatabaseType"/> query item that matches a type which can be assigned to the <see cref="AssignableFromType"/>.
    /// </summary>
    internal class DOMDatabaseAssignableFromQueryItem : DOMDatabaseQueryItem {

        /// <summary>
        /// the assignable type.
        /// </summary>
        private DOMDatabaseType mobjAssignableFromType;

        /// <summary>
        /// Initialize a new <see cref="DOMDatabaseAssignableFromQueryItem"/>.
        /// </summary>
        public DOMDatabaseAssignableFromQueryItem(DOMDatabaseQuery objDatabaseQuery): base(objDatabaseQuery) {
        }

        /// <summary>
        /// Initialize a new DOMDatabaseAssignableFromQueryItem.
        /// </summary>
        /// <param name="objDatabaseQuery">the parent database query.</param>
        /// <param name="objAssignableFromType">the assignable type.</param>        
        internal DOMDatabaseAssignableFromQueryItem(DOMDatabaseQuery objDatabaseQuery, DOMDatabaseType objAssignableFromType) : base(objDatabaseQuery) {
            mobjAssignableFromType = objAssignableFromType;
        }

        /// <summary>
        /// A matching type must be assignable from this type. Null leaves it unset, and it then
        /// prints "[NotSet]".
        /// </summary>
        [Category("Type")]
        [Description("The type should be able to be assigned from the following type.")]
        public DOMDatabaseType AssignableFromType {
            get {
                return this.mobjAssignableFromType;
            }
            set {
                this.mobjAssignableFromType = value;
            }
        }

        protected override string DisplayName {
            get {
                return "AssignableFrom";
            }
        }

        protected override string DisplayValue {
            get {
                return this.mobjAssignableFromType != null ? this.mobjAssignableFromType.Name : "[NotSet]";
            }
        }

        /// <summary>
        /// Same shape as the cast item: the target is compared with ==, then context,
        /// inheritability and the printed target Name.
        /// </summary>
        public override bool Equals(object obj) {

            DOMDatabaseAssignableFromQueryItem objAssignableFromQuery = obj as DOMDatabaseAssignableFromQueryItem;

            if (objAssignableFromQuery != null) {

                if (this.AssignableFromType == objAssignableFromQuery.AssignableFromType) {
                    if ((this.Context == null && objAssignableFromQuery.Context == null) || (this.Context != null && this.Context.Equals(objAssignableFromQuery.Context))) {
                        if (this.DisplayName == objAssignableFromQuery.DisplayName && this.DisplayValue == objAssignableFromQuery.DisplayValue && this.IsInheritable == objAssignableFromQuery.IsInheritable) {
                            return true;
                        }
                    }
                }
            }

            return false;
        }
    }

    /// <summary>
    /// A <see cref="DOMDatabaseType"/> query item that matched an event member.
    /// </summary>
    internal class DOMDatabaseEventQueryItem: DOMDatabaseQueryItem {

        /// <summary>
        /// the event handler type.
        /// </summary>
        private DOMDatabaseType mobjEventHandlerType;

        /// <summary>
        /// the ignore event handler type.
        /// </summary>
        private bool mblnIgnoreEventHandlerType;

        /// <summary>
        /// the event name.
        /// </summary>
        private DOMDatabaseQueryName mobjName;

        /// <summary>
        /// Initialize a new DOMDatabaseEventQueryItem.
        /// </summary>
        public DOMDatabaseEventQueryItem(DOMDatabaseQuery objDatabaseQuery): base(objDatabaseQuery) {                    
        }

        /// <summary>
        /// Initialize a new DOMDatabaseEventQueryItem.
        /// </summary>
        /// <param name="objDatabaseQuery">the parent database query.</param>
        /// <param name="objName">the event name.</param>
        /// <param name="objEventHandlerType">the event handler type.</param>
        internal DOMDatabaseEventQueryItem(DOMDatabaseQuery objDatabaseQuery, DOMDatabaseQueryName objName, DOMDatabaseType objEventHandlerType): base(objDatabaseQuery) {            
            // Context, IgnoreEventHandlerType and the inherited flags keep their defaults of null
            // and false.
            this.mobjName = objName;
            this.mobjEventHandlerType = objEventHandlerType;
        }

        [Category("1) Signiture")]
        [Description("The required event handler type.")]
        public DOMDatabaseType EventHandlerType {
            get {
                return this.mobjEventHandlerType;
            }
            set {
                this.mobjEventHandlerType = value;
            }
        }

        [Category("1) Signiture")]
        [Description("The required event handler name.")]
        public DOMDatabaseQueryName Name {
            get {
                return this.mobjName;
            }
            set {
                this.mobjName = value;
            }
        }

        protected override string DisplayName {
            get {
                return "Event";
            }
        }

        /// <summary>
        /// Printed through the implicit operator, so markers are shown and a null name reads
        /// "[NotSet]".
        /// </summary>
        protected override string DisplayValue {
            get {
                return this.mobjName;
            }
        }

        [Category("2) Ignore Settings")]
        [Description("Ignore the required Event Handler Type.")]
        public bool IgnoreEventHandlerType {
            get {
                return this.mblnIgnoreEventHandlerType;
            }
            set {
                this.mblnIgnoreEventHandlerType = value;
            }
        }

        /// <summary>
        /// Equal when context, printed name, handler type, the ignore flag and inheritability match
        /// and Name compares equal with ==.
        /// </summary>
        public override bool Equals(object obj) {

            DOMDatabaseEventQueryItem objEventQuery = obj as DOMDatabaseEventQueryItem;

            if (objEventQuery != null) {

                if ((this.Context == null && objEventQuery.Context == null) || (this.Context != null && this.Context.Equals(objEventQuery.Context))) {
                    if (this.DisplayName == objEventQuery.DisplayName && this.DisplayValue == objEventQuery.DisplayValue && this.EventHandlerType == objEventQuery.EventHandlerType && this.IgnoreEventHandlerType == objEventQuery.IgnoreEventHandlerType && this.IsInheritable == objEventQuery.IsInheritable && this.Name == objEventQuery.Name) {
                        return true;
                    }
                }
            }

            return false;
        }
    }

    /// <summary>
    /// Binds generic parameters to concrete types as a caller offers pairs of types. The dictionary
    /// keeps each parameter's binding across calls, and a later pairing can widen it but not
    /// contradict it. HasResolutions and GetResolution read the result afterwards.
    /// </summary>
    internal class DOMDatabaseGenericTypeResultionValidator {

        #region Internal Members
        
        /// <summary>
        /// the type resolution dictionary.
        /// </summary>
        private Dictionary<DOMDatabaseType, DOMDatabaseType> mobjTypeResolutions = new Dictionary<DOMDatabaseType, DOMDatabaseType>();


        /// <summary>
        /// Returns false only on a conflict: no matching type in the base chain, a different
        /// argument count, types that are not assignable, or a parameter offered a type unrelated
        /// to its binding. Null arguments, and types that are neither a parameter nor a generic
        /// type with a parameter argument, return true and record nothing.
        /// </summary>
        public bool ApplyResolution(DOMDatabaseType objType, DOMDatabaseType objResolutionType) {
            
            // Both inputs are checked first because HasGenericParameters and the parameter branch
            // dereference them.
            if (objType != null && objResolutionType != null) {
                
                //check to see if we are working with a generic type
                if (this.HasGenericParameters(objType)) {

                    //check if the type is assignable from the resolution type
                    if (objType.IsAssignableFrom(objResolutionType)) {

                        //get the generic resolution
                        objResolutionType = this.GetGenericResolutionType(objType, objResolutionType);

                        //if we have a resolution type
                        if (objResolutionType != null) {

                            //get the types arguments
                            DOMDatabaseType[] arrTypes1 = objType.Arguments;
                            // Reached only when the base-chain search succeeded. objResolutionType
                            // is now the type in that chain whose direct BaseType equals objType,
                            // and its arguments are paired by position with objType's arguments.
                            DOMDatabaseType[] arrTypes2 = objResolutionType.Arguments;

                            //if we have the same argument lengths
                            if (arrTypes1.Length == arrTypes2.Length) {
                                
                                //apply resolution to each argument
                                for (int i = 0; i < arrTypes1.Length; i++) {
                                    // Each argument pair is resolved recursively, in order, and
                                    // the first failure stops the loop. Bindings already made for
                                    // earlier arguments stay in the dictionary.
                                    if (!this.ApplyResolution(arrTypes1[i], arrTypes2[i])) {
                                        return false;
                                    }
                                }

                                //resolution applied
                                return true;
                            }
                            else {

                                //the argument lengths are different
                                return false;
                            }
                        }
                        else {

                            //no resolution was found.
                            return false;
                        }
                    }
                    else {

                        //the types are not assignable
                        return false;
                    }

                }
                else if (objType.IsGenericParameter) {
                
                    // Example with types A and B, where A is assignable from B: T offered B is
                    // bound to B. Offered A next, T is rebound to A. Offered B again, T keeps A.
                    // Offered a type unrelated to A, the call fails.
                    DOMDatabaseType objResultType = null;

                    // Dictionary lookup uses DOMDatabaseType's Equals and GetHashCode for keys, so
                    // parameters that compare equal share one binding.
                    if (!this.mobjTypeResolutions.TryGetValue(objType, out objResultType)) {                        
                        this.mobjTypeResolutions[objType] = objResolutionType;
                        return true;                        
                    }
                    else if (objResultType != objResolutionType) {                        

                        // The wider type wins: if the new type can take the recorded one, the
                        // binding moves to the new type.
                        if (objResolutionType.IsAssignableFrom(objResultType)) {                                                        
                            this.mobjTypeResolutions[objType] = objResolutionType;
                            return true;
                        }                    
                        else if(objResultType.IsAssignableFrom(objResolutionType)) {
                            // The recorded type already covers the new one, so the binding stays
                            // as it is.
                            return true;
                        }
                        else {
                            // Neither type is assignable from the other, so the parameter cannot
                            // take both.
                            return false;
                        }
                    }
                    else {                    
                        return true;
                    }
                }
            }

            // Reached for null input and for types with no parameter to bind. These do not
            // constrain the resolution.
            return true;
        }

        /// <summary>
        /// Walks the base chain of objResolutionType, starting at that type itself, for the first
        /// type whose direct BaseType equals objType. It returns that type, not its base, and
        /// returns null when the chain ends without a match.
        /// </summary>
        private DOMDatabaseType GetGenericResolutionType(DOMDatabaseType objType, DOMDatabaseType objResolutionType) {

            if (objResolutionType != null && objType != null) {

                if (objResolutionType.BaseType == objType) {
                    return objResolutionType;
                }

                return this.GetGenericResolutionType(objType, objResolutionType.BaseType);
            }

            return null;
        }

        /// <summary>
        /// Checks only the direct arguments. A generic type whose arguments are all closed, or
        /// whose parameters sit only inside a nested argument, returns false, and ApplyResolution
        /// then returns true for it without recording anything.
        /// </summary>
        private bool HasGenericParameters(DOMDatabaseType objType) {

            if (objType.IsGeneric) {
                DOMDatabaseType[] arrArguments = objType.Arguments;

                foreach (DOMDatabaseType objargument in arrArguments) {
                    if (objargument.IsGenericParameter) {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// True once any parameter has been bound by ApplyResolution. Nothing in this class removes
        /// a binding.
        /// </summary>
        public bool HasResolutions {
            get {
                return this.mobjTypeResolutions.Count > 0;
            }
        }

        /// <summary>
        /// Returns the current binding for a parameter, or null if it was never bound. After
        /// widening, it is the widest type offered so far.
        /// </summary>
        internal DOMDatabaseType GetResolution(DOMDatabaseType objTypeToResolve) {

            DOMDatabaseType objResultType = null;

            //try to get the resolution result
            this.mobjTypeResolutions.TryGetValue(objTypeToResolve, out objResultType);

            return objResultType;
        }

        #endregion
    }
}
