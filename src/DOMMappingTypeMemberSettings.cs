/*
 * Common base for method, property, event and field settings stored under a type.
 */
namespace Gizmox.SoldeLia.Migration.Common
{
	internal abstract class DOMMappingTypeMemberSettings : DOMMappingEntitySettings
	{
		#region Ctor

		public DOMMappingTypeMemberSettings(string strName) : base(strName)
		{
		}

		#endregion
	}
}
