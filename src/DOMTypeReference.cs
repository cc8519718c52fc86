using System.Linq;
using System.Text;

namespace Gizmox.SoldeLia.Migration.Common
{
    /// <summary>
    /// References a type in a sequence of MSIL tokens.
    /// </summary>
    internal class DOMTypeReference
    {
        /// <summary>
        /// The type name or type initial name.
        /// </summary>
        private readonly string mstrTypeName;
        /// <summary>
        /// The type generic arguments.
        /// </summary>
        private readonly DOMType[] marrTypeArguments;
        /// <summary>
        /// The context of this reference that may be used to resolve this reference.
        /// </summary>
        private readonly DOMElement mobjContext;
        /// <summary>
        /// The cached hash key.
        /// </summary>
        private readonly string mstrHashKey;
        /// <summary>
        /// Initializes a new instance of the <see cref="T:DOMTypeReference" /> class.
        /// </summary>
        /// <param name="strTypeName">The logical type name.</param>
        /// <param name="objContext">The reference context.</param>
        public DOMTypeReference(string strTypeName, DOMElement objContext)
            : this(strTypeName, objContext, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:DOMTypeReference" /> class.
        /// </summary>
        /// <param name="strTypeName">The logical type name.</param>
        /// <param name="objContext">The reference context.</param>
        /// <param name="arrTypeArguments">The logical type arguments.</param>
        public DOMTypeReference(string strTypeName, DOMElement objContext, DOMType[] arrTypeArguments)
        {
            // The name is kept as given; it may be a full name or an initial name, and it is never
            // null-checked here.
            mstrTypeName = strTypeName;
            // Normalizing first means the hash key loop and HasTypeArguments never see a null
            // array.
            marrTypeArguments = NormalizeTypeArguments(arrTypeArguments);
            mobjContext = objContext;

            // The hash key joins the name and each argument's full name with "~", so "List" with
            // arguments String and Int32 gives "List~System.String~System.Int32", while a name
            // with no arguments keeps the bare name.
            StringBuilder objHashKeyBuilder = new StringBuilder();
            objHashKeyBuilder.Append(mstrTypeName);
            foreach (DOMType objTypeArgument in marrTypeArguments)
            {
                objHashKeyBuilder.Append("~");
                // A null argument is written as "?", which keeps its position in the key, so two
                // references with a null in different slots still get different keys.
                if (objTypeArgument != null)
                {
                    objHashKeyBuilder.Append(objTypeArgument.FullName);
                }
                else
                {
                    objHashKeyBuilder.Append("?");
                }
            }

            // The key is built once here; later changes to the array contents do not update it.
            mstrHashKey = objHashKeyBuilder.ToString();
        }

        /// <summary>
        /// Normalizes the type arguments.
        /// </summary>
        /// <param name="arrTypeArguments">The arr type arguments.</param>
        /// <returns></returns>
        private DOMType[] NormalizeTypeArguments(DOMType[] arrTypeArguments)
        {
            // A null array becomes an empty array, so a reference made with the two-argument
            // constructor has zero type arguments.
            if (arrTypeArguments == null)
            {
                return new DOMType[]{};
            }

            // A non-null array is kept without copying, so the caller still shares it.
            return arrTypeArguments;
        }

        /// <summary>
        /// Gets the name of the type.
        /// </summary>
        /// <value>The name of the type.</value>
        public string TypeName
        {
            get { return mstrTypeName; }
        }

        /// <summary>
        /// Gets the type arguments.
        /// </summary>
        /// <value>The type arguments.</value>
        public DOMType[] TypeArguments
        {
            get { return marrTypeArguments; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance has type arguments.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance has type arguments; otherwise, <c>false</c>.
        /// </value>
        public bool HasTypeArguments
        {
            get { return marrTypeArguments.Length > 0; }
        }

        /// <summary>
        /// Gets the hash key.
        /// </summary>
        /// <value>The hash key.</value>
        public string HashKey
        {
            get { return mstrHashKey; }
        }

        /// <summary>
        /// Gets the context.
        /// </summary>
        /// <value>The context.</value>
        public DOMElement Context
        {
            get { return mobjContext; }
        }
    }
}
