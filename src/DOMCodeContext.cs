using System;
using System.Collections.Generic;
using System.Linq;

namespace Gizmox.SoldeLia.Migration.Common
{
    /// <summary>
    /// This implements a code context that supports caching.
    /// </summary>
    internal class DOMCodeContext : IDOMCodeContext
    {
        /// <summary>
        /// Readonly, so both caches below stay tied to this one scope for the context's whole
        /// lifetime.
        /// </summary>
        private readonly IDOMCodeScope mobjCurrentScope;
        private Dictionary<string, DOMResults> mobjTypeCache = new Dictionary<string, DOMResults>();
        private Dictionary<string, DOMResults> mobjMemberCache = new Dictionary<string, DOMResults>();

        /// <summary>
        /// A default constructor.
        /// </summary>
        /// <param name="objCurrentScope">The scope lookups are delegated to.</param>
        public DOMCodeContext(IDOMCodeScope objCurrentScope)
        {
            this.mobjCurrentScope = objCurrentScope;
        }

        /// <summary>
        /// Returns a type containing the current code.
        /// </summary>
        public DOMType ScopeType
        {
            get
            {
                return this.mobjCurrentScope.ScopeType;
            }
        }

        /// <summary>
        /// Implements caching for type lookups.
        /// </summary>
        /// <param name="objTypeReference">The type reference to resolve.</param>
        /// <returns>The lookup results.</returns>
        public DOMResults GetType(DOMTypeReference objTypeReference)
        {
            DOMResults objResults = null;

            // Look up the cache.
            if (!this.mobjTypeCache.TryGetValue(objTypeReference.HashKey, out objResults))
            {
                objResults = this.mobjCurrentScope.GetType(objTypeReference);

                // Add to cache.
                this.mobjTypeCache[objTypeReference.HashKey] = objResults;
            }

            return objResults;
        }

        /// <summary>
        /// Searches for a missing member.
        /// </summary>
        /// <param name="strMemberName">The member name.</param>
        /// <param name="arrTypeArguments">The type arguments.</param>
        /// <returns>The missing member, or null when there is no scope type.</returns>
        DOMMissingMember IDOMCodeContext.GetMissingMember(string strMemberName, DOMType[] arrTypeArguments)
        {
            DOMType objType = this.mobjCurrentScope.ScopeType;
            // With no enclosing type there is nothing to search, so null is returned and no lookup
            // is made.
            return objType == null ? null : ((IDOMCodeContext)objType).GetMissingMember(strMemberName, arrTypeArguments);
        }

        /// <summary>
        /// Searches for a missing method.
        /// </summary>
        /// <param name="strMethodName">The method name.</param>
        /// <param name="arrParameters">The parameter types.</param>
        /// <param name="arrTypeArguments">The type arguments.</param>
        /// <returns>The missing method, or null when there is no scope type.</returns>
        DOMMissingMember IDOMCodeContext.GetMissingMethod(string strMethodName, DOMType[] arrParameters, DOMType[] arrTypeArguments)
        {
            DOMType objType = this.mobjCurrentScope.ScopeType;
            // Mirrors GetMissingMember: with no scope type the result is null.
            return objType == null ? null : ((IDOMCodeContext)objType).GetMissingMethod(strMethodName, arrParameters, arrTypeArguments);
        }

        /// <summary>
        /// Implements caching for member lookups.
        /// </summary>
        /// <param name="objMemberReference">The member reference to resolve.</param>
        /// <returns>The lookup results.</returns>
        public DOMResults GetMember(DOMMemberReference objMemberReference)
        {
            DOMResults objResults = null;
            string strName = objMemberReference.MemberName;
            string strKey = objMemberReference.HashKey;

            // Skip empty names.
            if (!string.IsNullOrEmpty(strName))
            {
                // Look up the cache.
                if (!this.mobjMemberCache.TryGetValue(strKey, out objResults))
                {
                    // Retrieve member result.
                    objResults = this.mobjCurrentScope.GetMember(objMemberReference);

                    // Add to cache.
                    this.mobjMemberCache[strKey] = objResults;
                }
            }

            return objResults;
        }

        /// <summary>
        /// Compares names based on language.
        /// </summary>
        /// <param name="enmLanguage">The code language.</param>
        /// <param name="strNameA">The first name.</param>
        /// <param name="strNameB">The second name.</param>
        /// <returns>True when the names are the same.</returns>
        public static bool IsSameName(DOMCodeLanguage enmLanguage, string strNameA, string strNameB)
        {
            switch (enmLanguage)
            {
                // Basic names ignore case, so "Count" and "count" match here. Every other language
                // compares them as different names.
                case DOMCodeLanguage.VBNET:
                    return string.Equals(strNameA, strNameB, StringComparison.InvariantCultureIgnoreCase);
                default:
                    return string.Equals(strNameA, strNameB, StringComparison.InvariantCulture);
            }
        }

        /// <summary>
        /// Parses type arguments from an element name.
        /// </summary>
        /// <param name="objParent">The element whose mappings resolve the arguments.</param>
        /// <param name="objTypeArguments">The list the parsed types are added to.</param>
        /// <param name="strElementName">The element name.</param>
        public static void ParseTypeArguments(DOMElement objParent, List<DOMType> objTypeArguments, string strElementName)
        {
            // Results are appended to objTypeArguments without clearing it, in the order the names
            // were parsed. Any entries already in the list stay ahead of them.
            string[] arrNames = DOMType.ParseTypeArguments(strElementName);

            // If no arguments are parsed from the name, the list is left unchanged.
            for (int intIndex = 0; intIndex < arrNames.Length; intIndex++)
            {
                objTypeArguments.Add(objParent.Mappings.GetGenericArgumentType(arrNames[intIndex]));
            }
        }
    }
}
