/*
 * Type node in the mapping model: a dictionary of member settings keyed by name, plus a link to
 * its owning namespace for building the dotted full name. Its four GetOrCreate methods share one
 * name table across methods, properties, events and fields.
 */
namespace Gizmox.SoldeLia.Migration.Common
{
	internal class DOMMappingTypeSettings : DOMMappingElementSettings<DOMMappingTypeMemberSettings>
	{
		private readonly DOMMappingNamespaceSettings mobjNamespace;

		public DOMMappingTypeSettings(DOMMappingNamespaceSettings objNamespace, string strName) : base(strName)
		{
			this.mobjNamespace = objNamespace;
		}

		public DOMMappingNamespaceSettings Namespace
		{
			get { return this.mobjNamespace; }
		}

		public string FullName
		{
			get
			{
				// With namespace "A.B" and name "C" this gives "A.B.C", the form GetMappedType
				// returns.
				return string.Format("{0}.{1}", this.Namespace.Name, this.Name);
			}
		}

		/// <summary>
		/// Returns null for a null or empty name. It also returns null when the name already holds
		/// another member kind, because the existing entry fails the cast. The other three creators
		/// behave the same way.
		/// </summary>
		internal DOMMappingTypeMethodSettings GetOrCreateMethod(string strMethodName)
		{
			DOMMappingTypeMemberSettings objMethod = null;
			if (!string.IsNullOrEmpty(strMethodName) && !this.TryGetValue(strMethodName, out objMethod))
			{
				this[strMethodName] = objMethod = new DOMMappingTypeMethodSettings(strMethodName);
			}
			return objMethod as DOMMappingTypeMethodSettings;
		}

		internal DOMMappingTypeEventSettings GetOrCreateEvent(string strEventName)
		{
			DOMMappingTypeMemberSettings objEvent = null;
			if (!string.IsNullOrEmpty(strEventName) && !this.TryGetValue(strEventName, out objEvent))
			{
				this[strEventName] = objEvent = new DOMMappingTypeEventSettings(strEventName);
			}
			return objEvent as DOMMappingTypeEventSettings;
		}

		internal DOMMappingTypeFieldSettings GetOrCreateField(string strFieldName)
		{
			DOMMappingTypeMemberSettings objField = null;
			if (!string.IsNullOrEmpty(strFieldName) && !this.TryGetValue(strFieldName, out objField))
			{
				this[strFieldName] = objField = new DOMMappingTypeFieldSettings(strFieldName);
			}
			return objField as DOMMappingTypeFieldSettings;
		}

		internal DOMMappingTypePropertySettings GetOrCreateProperty(string strPropertyName)
		{
			DOMMappingTypeMemberSettings objProperty = null;
			if (!string.IsNullOrEmpty(strPropertyName) && !this.TryGetValue(strPropertyName, out objProperty))
			{
				this[strPropertyName] = objProperty = new DOMMappingTypePropertySettings(strPropertyName);
			}
			return objProperty as DOMMappingTypePropertySettings;
		}
	}
}
