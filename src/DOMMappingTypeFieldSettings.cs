/*
 * Member settings entry for a field, matched only to field members.
 */
namespace Gizmox.SoldeLia.Migration.Common
{
	internal class DOMMappingTypeFieldSettings : DOMMappingTypeMemberSettings
	{
		public DOMMappingTypeFieldSettings(string strName) : base(strName)
		{
		}
	}
}
