using System.Collections.Generic;
using Gizmox.SoldeLia.Migration.Common;
using Gizmox.SoldeLia.Migration;
using Gizmox.SoldeLia.Migration.Serialization;


namespace Gizmox.Migrate.Analysis.BinaryCode
{
	/// <summary>
	/// Provides a CFG item groups collection
	/// </summary>
	internal class CFGCollection : List<CFGItemCollectionBase>
	{
	}
}
