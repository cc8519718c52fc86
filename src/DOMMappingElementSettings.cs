/*
 * Named mapping settings entry that also acts as a string-keyed dictionary of child entries of
 * type T1, with every collection operation forwarded to one private Dictionary. The explicit
 * IDictionary members call the public members of the same name, so both routes behave the same.
 * GetElementByName is the lookup the mapping code uses: it returns null instead of throwing when
 * the name is empty or absent.
 */
using System.Collections;
using System.Collections.Generic;

namespace Gizmox.SoldeLia.Migration.Common
{
	internal class DOMMappingElementSettings<T1> : DOMMappingEntitySettings, IDictionary<string, T1>
		where T1 : DOMMappingEntitySettings
	{
		/// <summary>
		/// Keys use the default string comparer, so lookups are ordinal and case-sensitive; "Form"
		/// and "form" are separate entries.
		/// </summary>
		private readonly Dictionary<string, T1> mobjElements = new Dictionary<string, T1>();

		public DOMMappingElementSettings(string strName) : base(strName)
		{
		}

		#region IDictionary<string,T1> Members

		void IDictionary<string, T1>.Add(string key, T1 value)
		{
			this.Add(key, value);
		}

		/// <summary>
		/// Throws on a duplicate or null key, unlike the indexer setter, which replaces an existing
		/// entry.
		/// </summary>
		public void Add(string key, T1 value)
		{
			this.mobjElements.Add(key, value);
		}

		public bool ContainsKey(string key)
		{
			return this.mobjElements.ContainsKey(key);
		}

		public ICollection<string> Keys
		{
			get { return this.mobjElements.Keys; }
		}

		public bool Remove(string key)
		{
			return this.mobjElements.Remove(key);
		}

		bool IDictionary<string, T1>.TryGetValue(string key, out T1 value)
		{
			return this.TryGetValue(key, out value);
		}

		public bool TryGetValue(string key, out T1 value)
		{
			return this.mobjElements.TryGetValue(key, out value);
		}

		public ICollection<T1> Values
		{
			get { return this.mobjElements.Values; }
		}

		/// <summary>
		/// Getting a missing key throws KeyNotFoundException; GetElementByName is the non-throwing
		/// path.
		/// </summary>
		public T1 this[string key]
		{
			get
			{
				return this.mobjElements[key];
			}
			set
			{
				this.mobjElements[key] = value;
			}
		}


		#endregion

		#region ICollection<KeyValuePair<string,T1>> Members

		public void Add(KeyValuePair<string, T1> item)
		{
			((ICollection<KeyValuePair<string, T1>>)this.mobjElements).Add(item);
		}

		public void Clear()
		{
			this.mobjElements.Clear();
		}

		public bool Contains(KeyValuePair<string, T1> item)
		{
			return ((ICollection<KeyValuePair<string, T1>>)this.mobjElements).Contains(item);
		}

		public void CopyTo(KeyValuePair<string, T1>[] array, int arrayIndex)
		{
			((ICollection<KeyValuePair<string, T1>>)this.mobjElements).CopyTo(array, arrayIndex);
		}

		public int Count
		{
			get { return ((ICollection<KeyValuePair<string, T1>>)this.mobjElements).Count; }
		}

		public bool IsReadOnly
		{
			get { return ((ICollection<KeyValuePair<string, T1>>)this.mobjElements).IsReadOnly; }
		}

		public bool Remove(KeyValuePair<string, T1> item)
		{
			return ((ICollection<KeyValuePair<string, T1>>)this.mobjElements).Remove(item);
		}

		#endregion

		#region IEnumerable<KeyValuePair<string,T1>> Members

		public IEnumerator<KeyValuePair<string, T1>> GetEnumerator()
		{
			return ((IEnumerable<KeyValuePair<string, T1>>)this.mobjElements).GetEnumerator();
		}

		#endregion

		#region IEnumerable Members

		IEnumerator IEnumerable.GetEnumerator()
		{
			return ((System.Collections.IEnumerable)this.mobjElements).GetEnumerator();
		}

		#endregion

		#region Methods

		/// <summary>
		/// A null or empty name skips the lookup and yields null, as does a name with no entry.
		/// </summary>
		public T1 GetElementByName(string strName)
		{
			T1 objElement = null;
			if (!string.IsNullOrEmpty(strName))
			{
				this.TryGetValue(strName, out objElement);
			}
			return objElement;
		}

		#endregion
		
	}
}
