/*
 * Member settings entry for a method, matched only to method members.
 */
namespace Gizmox.SoldeLia.Migration.Common
{
	internal class DOMMappingTypeMethodSettings : DOMMappingTypeMemberSettings
	{
		#region Ctor

		public DOMMappingTypeMethodSettings(string strName) : base(strName)
		{
		}

		#endregion
	}
}
