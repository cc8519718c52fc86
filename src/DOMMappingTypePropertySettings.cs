/*
 * Member settings entry for a property, matched only to property members.
 */
namespace Gizmox.SoldeLia.Migration.Common
{
	internal class DOMMappingTypePropertySettings : DOMMappingTypeMemberSettings
	{
		public DOMMappingTypePropertySettings(string strName) : base(strName)
		{
		}
	}
}
