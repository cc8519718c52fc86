/*
 * Collects the registry entries that describe a COM class or interface GUID into a name-value
 * collection, which becomes read-only once filled. The lookup tries the CLSID key first. When that
 * key is absent, it copies the Interface key under the [I] prefix and follows its ProxyStubClsid32
 * value to a CLSID key. Keys are flattened recursively: each value is stored as prefix@name,
 * subkeys extend the prefix with their name and a backslash, and CP markers record a missing key,
 * no values or no subkeys.
 */
using System;
using Gizmox.SoldeLia.Migration.Common;
using Microsoft.Win32;


namespace Gizmox.SoldeLia.Migration.Common
{
	internal class DOMTypeComInfo : System.Collections.Specialized.NameValueCollection
	{
		private DOMTypeComInfo()
		{
			this.IsReadOnly = false;
		}

		private void Lock()
		{
			this.IsReadOnly = true;
		}

		public static DOMTypeComInfo GetTypeComInfo(Guid objGuid)
		{
			return GetTypeComInfo(objGuid.ToString());
		}

		public static DOMTypeComInfo GetTypeComInfo(string strGuid)
		{
			DOMTypeComInfo objDOMTypeComInfo = new DOMTypeComInfo();
			LoadComInfo(strGuid, objDOMTypeComInfo);
			// Lock runs after loading, so callers receive a collection whose setters throw
			// NotSupportedException.
			objDOMTypeComInfo.Lock();

			return objDOMTypeComInfo;
		}

		private static void LoadComInfo(string strGuid, DOMTypeComInfo objDOMTypeComInfo)
		{
			//Save Guid metadata
			objDOMTypeComInfo["@@GUID"] = strGuid;

			// Braces are added here, so strGuid is expected bare, as Guid.ToString gives it.
			string strCLSRegPath = @"CLSID\{" + strGuid + "}";

			RegistryKey objTypeInfo = Registry.ClassesRoot.OpenSubKey(strCLSRegPath);
			if (objTypeInfo == null)
			{
				//Retry with Interface
				string strIRegPath = @"Interface\{" + strGuid + "}";
				RegistryKey objIRegStub = Registry.ClassesRoot.OpenSubKey(strIRegPath);

				//Recursibly copy the key into the data container
				LoadComInfo(objIRegStub, "[I]", objDOMTypeComInfo);

				//Try to get the ProxyStubClsid32, OK - what a mess, but it works
				strGuid = objDOMTypeComInfo["[I]ProxyStubClsid32\\@"];
				// The proxy stub value is read from the entry built from the [I] prefix, the
				// subkey path, @ and the unnamed default value name. It is used as-is after
				// CLSID\, with no braces added.
				if (!string.IsNullOrEmpty(strGuid))
				{
					strCLSRegPath = @"CLSID\" + strGuid;
					objTypeInfo = Registry.ClassesRoot.OpenSubKey(strCLSRegPath);
				}
			}

			//Recursibly copy the key into the data container
			LoadComInfo(objTypeInfo, "[C]", objDOMTypeComInfo);
		}

		private static void LoadComInfo(RegistryKey objRegistryKey, string strPrefix, DOMTypeComInfo objDOMTypeComInfo)
		{
			if (objRegistryKey != null)
			{
				//Iterate the values inside
				string[] arrValuesNames = objRegistryKey.GetValueNames();
				if ((arrValuesNames != null) && (arrValuesNames.Length > 0))
				{
					foreach (string strValueName in arrValuesNames)
					{
						string strValue = Convert.ToString(objRegistryKey.GetValue(strValueName));
						if (!string.IsNullOrEmpty(strValue))
						{
							objDOMTypeComInfo[string.Format("{0}@{1}", strPrefix, strValueName)] = strValue;
						}
					}
				}
				else
				{
					// Empty values are skipped, but a key with no values at all still gets a
					// marker, so its presence is recorded.
					objDOMTypeComInfo[string.Format("{0}:CP3", strPrefix)] = @"No values";
				}

				//Sub Keys
				string[] arrSubKeysNames = objRegistryKey.GetSubKeyNames();
				if ((arrSubKeysNames != null) && (arrSubKeysNames.Length > 0))
				{
					foreach (string strSubKeyName in arrSubKeysNames)
					{
						//Recursibly copy the key into the data container
						RegistryKey objSubRegistryKey = objRegistryKey.OpenSubKey(strSubKeyName);
						LoadComInfo(objSubRegistryKey, string.Format(@"{0}{1}\", strPrefix, strSubKeyName), objDOMTypeComInfo);
					}
				}
				else
				{
					objDOMTypeComInfo[string.Format("{0}:CP2", strPrefix)] = @"No keys";
				}

			}
			else
			{
				objDOMTypeComInfo[string.Format("{0}:CP1", strPrefix)] = @"No key";
			}
		}
	}
}
