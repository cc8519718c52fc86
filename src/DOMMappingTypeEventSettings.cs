/*
 * Member settings entry for an event; member lookup accepts it only for event members.
 */
namespace Gizmox.SoldeLia.Migration.Common
{
	internal class DOMMappingTypeEventSettings : DOMMappingTypeMemberSettings
	{
		public DOMMappingTypeEventSettings(string strName) : base(strName)
		{
		}
	}
}
