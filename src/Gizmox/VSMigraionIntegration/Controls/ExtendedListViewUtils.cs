using System.Windows.Forms;

namespace Gizmox.VSMigraionIntegration.Controls
{
  /// <summary>
  /// Helpers for list views.
  /// </summary>
  internal static class ExtendedListViewUtils
  {
    private const string mstrAscendingMark = " \u25B2";
    private const string mstrDescendingMark = " \u25BC";

    /// <summary>
    /// Shows the sort direction on the header of the given column and clears it from the others.
    /// The mark is part of the header text; sorting reads the column's Tag, not its Text.
    /// </summary>
    public static void SetSortIcon(ListView objListView, int intColumn, SortOrder enmSortOrder)
    {
      foreach (ColumnHeader objColumn in objListView.Columns)
      {
        string strText = objColumn.Text;
        if (strText.EndsWith(mstrAscendingMark) || strText.EndsWith(mstrDescendingMark))
        {
          strText = strText.Substring(0, strText.Length - mstrAscendingMark.Length);
        }
        if (objColumn.Index == intColumn && enmSortOrder != SortOrder.None)
        {
          strText += (enmSortOrder == SortOrder.Ascending) ? mstrAscendingMark : mstrDescendingMark;
        }
        objColumn.Text = strText;
      }
    }
  }
}
