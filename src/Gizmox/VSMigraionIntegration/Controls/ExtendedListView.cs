/*
 * Binds an array of arbitrary objects to a details-view ListView by reflection. Each column's Tag
 * names a property: the first such column gives the item text, and later ones give subitems. Items
 * are kept in an all-items list and a filtered list; in virtual mode the control draws from the
 * filtered list, and otherwise items are added to Items directly. On top of this sit a lowercase
 * text filter, column-click sorting of the bound array, and check-box handling that copies each
 * item's Checked into its own IsChecked flag. Setting Objects, sorting and Bind all rebuild every
 * item from scratch.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;
using System.ComponentModel;
using System.Drawing;

namespace Gizmox.VSMigraionIntegration.Controls
{
  internal class ExtendedListViewItem : ListViewItem
  {
    public ExtendedListViewItem(string strText)
      : base(strText)
    {
    }

    /// <summary>
    /// The list copies Checked into this flag after its own check changes and in OnItemChecked.
    /// CheckedObjects reads only this flag.
    /// </summary>
    private bool mblnIsChecked = false;
    public bool IsChecked
    {
      get
      {
        return mblnIsChecked;
      }
      set
      {
        mblnIsChecked = value;
      }
    }
  }

  /// <summary>
  /// Extends System.Windows.Forms.ListView with facility methods to support the adding of system objects
  /// </summary>
  internal class ExtendedListView : ListView
  {
    public ExtendedListView()
    {
      // Columns only show in Details view, and CreateItem takes each column's property name from
      // its Tag.
      this.View = View.Details;
      this.AllowColumnReorder = true;
      this.FullRowSelect = true;

      mobjFilteredItems = new List<ExtendedListViewItem>();
      mobjItems = new List<ExtendedListViewItem>();
      mobjSortOrder = new Dictionary<string, bool>();

      this.ColumnClick += new ColumnClickEventHandler(ExtendedListView_ColumnClick);

    }
                        
    //Members
    private List<ExtendedListViewItem> mobjFilteredItems;    
    /// <summary>
    /// Every item built by Bind, filtered or not. mobjFilteredItems holds the subset that the
    /// filter passes, and virtual mode displays that subset.
    /// </summary>
    private List<ExtendedListViewItem> mobjItems;
    private object[] mobjObjects;
    private string mstrFilter;
    private string mstrImageKeyMember = null;
    private string mstrIndentMember = null;
    private Dictionary<string, bool> mobjSortOrder;

    /// <summary>
    /// Gets checked items
    /// </summary>
    public object[] CheckedObjects
    {
      get
      {
        // Reads all items, including those the filter hides, and returns their Tag objects.
        List<object> objReturn = new List<object>();
        foreach (ExtendedListViewItem objItem in mobjItems)
        {
          if (objItem.IsChecked)
          {
            objReturn.Add(objItem.Tag);
          }
        }
        return objReturn.ToArray();
      }
      set
      {
        // Objects are matched by Contains, and so by Equals. An item ends up checked exactly when
        // its Tag is in the given array, and hidden items are set too.
        List<object> objList = new List<object>();
        objList.AddRange(value);
        foreach (ExtendedListViewItem objItem in mobjItems)
        {
          objItem.Checked = objList.Contains(objItem.Tag);
          objItem.IsChecked = objItem.Checked;
        }
      }
    }

    public void CheckAll()
    {
      foreach (ExtendedListViewItem objItem in mobjItems)
      {
        objItem.Checked = true;
        objItem.IsChecked = objItem.Checked;
      }
    }

    public void UnCheckAll()
    {
      foreach (ExtendedListViewItem objItem in mobjItems)
      {
        objItem.Checked = false;
        objItem.IsChecked = objItem.Checked;
      }
    }

    /// <summary>
    /// Gets or sets the filter of list
    /// </summary>
    public string Filter
    {
      get
      {
        return mstrFilter;
      }
      set
      {
        // Stored lowercased with the invariant culture, with null becoming empty, because
        // IsFiltered lowercases item text the same way before comparing.
        if (value != null)
        {
          mstrFilter = value.ToLowerInvariant();
        }
        else
        {
          mstrFilter = string.Empty;
        }
        this.ApplyFilter();
      }
    }

    [DefaultValue(null)]
    public string ImageKeyMember
    {
      get
      {
        return mstrImageKeyMember;
      }
      set
      {
        mstrImageKeyMember = value;
      }
    }

    [DefaultValue(null)]
    public string IndentMember
    {
      get
      {
        return mstrIndentMember;
      }
      set
      {
        mstrIndentMember = value;
      }
    }


    /// <summary>
    /// Sets the objects to be rendered
    /// </summary>   
    public object[] Objects
    {
      get
      {
        return mobjObjects;
      }
      set
      {
        // Assigning rebuilds all items, so check marks come back only through
        // CheckBoxBindingProperty and selection is lost.
        mobjObjects = value;
        this.Bind();

      }
    }

    /// <summary>
    /// Gets the selected objects
    /// </summary>
    public object[] SelectedObjects
    {
      get
      {
        List<object> objReturn = new List<object>();

        foreach (ExtendedListViewItem objItem in mobjItems)
        {
          // An exception while reading an item's selection is swallowed and that item is skipped.
          // Items hidden by the filter are left out even if selected.
          try
          {
            if (objItem.Selected)
            {
              if (!this.IsFiltered(objItem))
              {
                objReturn.Add(objItem.Tag);
              }
            }
          }
          catch
          {
          }

        }

        return objReturn.ToArray();
      }
      set
      {
        List<object> objList = new List<object>();
        objList.AddRange(value);

        // Matches by Tag as in CheckedObjects, and applies to hidden items as well.
        foreach (ExtendedListViewItem objItem in mobjItems)
        {
          objItem.Selected = objList.Contains(objItem.Tag);
        }
      }
    }

    /// <summary>
    /// Chooses between virtual mode, with filtering and owner drawing, and filling Items directly.
    /// Bind, ApplyFilter and the double-click handler read it.
    /// </summary>
    private bool mblnUseVirtualList = true;
    [DefaultValue(true)]
    public bool UseVirtualList
    {
      get
      {
        return mblnUseVirtualList;
      }
      set
      {
        mblnUseVirtualList = value;
      }
    }

    /// <summary>
    /// The name of a property whose value, converted with Convert.ToBoolean, sets each item's
    /// initial check state in CreateItem. An empty name turns this off.
    /// </summary>
    private string mblnCheckBoxBindingProperty = string.Empty;

    public string CheckBoxBindingProperty
    {
      get
      {
        return mblnCheckBoxBindingProperty;
      }
      set
      {
        mblnCheckBoxBindingProperty = value;
      }
    }

    /// <summary>
    /// Sorts the bound array in place by the clicked column's property, then rebinds. Values are
    /// compared as strings with a fixed-width running index appended, so equal values still get
    /// distinct keys.
    /// </summary>
    void ExtendedListView_ColumnClick(object sender, ColumnClickEventArgs e)
    {
      try
      {
        string strValue = String.Empty;
        // Worked key example: "B" at index 1 and "A" at index 2 give "B0000000001" and
        // "A0000000002", which sort A before B. Values compare as text, so 10 (key "100000000001")
        // sorts before 9 (key "90000000002").
        SortedList<string, object> objDic = new SortedList<string, object>();
        int intIndex = 0;

        #region comparer 2.0

        string strProperty = this.ConvertToString(Columns[e.Column].Tag);

        if ((mobjObjects != null) && (mobjObjects.Length > 0))
        {
          // The property is looked up on the first object's type only and then read from every
          // object. Any failure here or in GetValue lands in the catch and is shown in a message
          // box.
          PropertyInfo objProperty = (PropertyInfo)mobjObjects[0].GetType().GetProperty(strProperty);
          if (objProperty != null)
          {
            foreach (object objObject in mobjObjects)
            {
              intIndex++;
              strValue = this.ConvertToString(objProperty.GetValue(objObject, null));
              objDic.Add(string.Format("{0}{1}", strValue, intIndex.ToString("D10")), objObject);
            }

            // Overwrites the bound array in place with the ascending order, so Objects returns the
            // sorted array afterwards.
            objDic.Values.CopyTo(mobjObjects, 0);

            // Direction for one column: the first click stores true, shows ascending, then flips
            // to false. The second click sees false, reverses to descending and flips to true. The
            // third sees true, shows ascending and flips to false, so clicks alternate starting
            // with ascending. Each column index keeps its own entry.
            if (!mobjSortOrder.ContainsKey(e.Column.ToString()))
            {
              mobjSortOrder[e.Column.ToString()] = true;
              ExtendedListViewUtils.SetSortIcon(this, e.Column, SortOrder.Ascending);
            }
            else if (mobjSortOrder[e.Column.ToString()] == false)
            {
              Array.Reverse(mobjObjects);
              ExtendedListViewUtils.SetSortIcon(this, e.Column, SortOrder.Descending);
            }
            else
            {
              ExtendedListViewUtils.SetSortIcon(this, e.Column, SortOrder.Ascending);
            }
            mobjSortOrder[e.Column.ToString()] = !mobjSortOrder[e.Column.ToString()];

            // Rebuilding after the sort drops check marks not backed by CheckBoxBindingProperty,
            // the same as setting Objects.
            this.Bind();
            this.Refresh();
          }
        }

        #endregion
      }

      catch (Exception objException)
      {
        MessageBox.Show(objException.ToString());
      }
    }

    protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
    {
      base.OnDrawColumnHeader(e);
      // Headers are drawn by the system even when OwnerDraw is on.
      e.DrawDefault = true;
    }

    protected override void OnDrawItem(DrawListViewItemEventArgs e)
    {
      base.OnDrawItem(e);

      if (this.CheckBoxes)
      {
        e.DrawDefault = true;
        if (e.Item.Checked == false)
        {
          e.Item.Checked = true;
          e.Item.Checked = false;
        }
      }

      // When a small image list is set, default drawing is requested and the image named by the
      // item's ImageKey is drawn in a 16 by 16 square at the top-left of the item bounds. A key
      // with no image draws nothing.
      ImageList objImages = this.SmallImageList;
      if (objImages != null)
      {
        e.DrawDefault = true;
        Rectangle objRectangle = e.Bounds;
        objRectangle.Width = 16;
        objRectangle.Height = 16;
        Image objImage = objImages.Images[e.Item.ImageKey];
        if (objImage != null)
        {
          e.Graphics.DrawImage(objImage, objRectangle);
        }

      }
    }

    protected override void OnMouseClick(MouseEventArgs e)
    {
      base.OnMouseClick(e);

      if (this.CheckBoxes)
      {
        if (this.OwnerDraw)
        {
          ListView objListView = this;
          ExtendedListViewItem objItem = objListView.GetItemAt(e.X, e.Y) as ExtendedListViewItem;
          if (objItem != null)
          {
            // Only the leftmost 16 pixels of the item count as the check box, and clicks elsewhere
            // leave the check state alone.
            if (e.X < (objItem.Bounds.Left + 16))
            {
              objItem.Checked = !objItem.Checked;
              objItem.IsChecked = objItem.Checked;
              objListView.Invalidate(objItem.Bounds);
              // Raised by hand because Checked was changed directly here. OnItemChecked below
              // copies Checked into IsChecked once more.
              this.OnItemChecked(new ItemCheckedEventArgs(objItem));
            }
          }
        }
      }

    }

    protected override void OnKeyDown(KeyEventArgs e)
    {
      base.OnKeyDown(e);

      if (e.KeyCode == Keys.Space)
      {
        // Space toggles only when exactly one item is selected. With none or several selected,
        // nothing changes.
        if (this.SelectedIndices.Count == 1)
        {
          ExtendedListViewItem objItem = this.Items[this.SelectedIndices[0]] as ExtendedListViewItem;
          if (objItem != null)
          {
            objItem.Checked = !objItem.Checked;
            objItem.IsChecked = objItem.Checked;
            this.Invalidate(objItem.Bounds);
            this.OnItemChecked(new ItemCheckedEventArgs(objItem));
          }
        }
      }

    }

    protected override void OnMouseDoubleClick(MouseEventArgs e)
    {
      base.OnMouseDoubleClick(e);

      if ((this.OwnerDraw) && (this.mblnUseVirtualList))
      {
        ListView objListView = this;
        ExtendedListViewItem objItem = objListView.GetItemAt(e.X, e.Y) as ExtendedListViewItem;
        if (objItem != null)
        {
          // After a double-click in owner-drawn virtual mode, IsChecked is copied from the item's
          // current Checked and ItemChecked is raised.
          objListView.Invalidate(objItem.Bounds);
          objItem.IsChecked = objItem.Checked;
          this.OnItemChecked(new ItemCheckedEventArgs(objItem));
        }
      }
    }

    protected override void OnItemChecked(ItemCheckedEventArgs e)
    {
      // The native check box toggles Checked alone, so IsChecked is copied here as well.
      ExtendedListViewItem objItem = e.Item as ExtendedListViewItem;
      if (objItem != null)
      {
        objItem.IsChecked = objItem.Checked;
      }
      base.OnItemChecked(e);
    }

    protected override void OnRetrieveVirtualItem(RetrieveVirtualItemEventArgs e)
    {
      base.OnRetrieveVirtualItem(e);
      // The index is into the filtered list, whose count ApplyFilter set as VirtualListSize, so
      // the indices the control asks for stay within it.
      e.Item = mobjFilteredItems[e.ItemIndex];
    }

    private void ApplyFilter()
    {
      if (this.mblnUseVirtualList)
      {
        // Outside virtual mode this method does nothing, so the Filter setter leaves a directly
        // filled Items list unchanged.
        mobjFilteredItems.Clear();
        foreach (ExtendedListViewItem objItem in mobjItems)
        {
          if (!this.IsFiltered(objItem))
          {
            mobjFilteredItems.Add(objItem);
          }
        }

        this.VirtualListSize = mobjFilteredItems.Count;
      }
    }

    public void Bind()
    {
      // Fresh lists replace the old ones, so IsChecked values set on earlier items are dropped.
      // The virtual size is reset first, so a redraw meanwhile asks for no item of the old count.
      if (this.VirtualMode)
      {
        this.VirtualListSize = 0;
      }
      mobjFilteredItems = new List<ExtendedListViewItem>();
      mobjItems = new List<ExtendedListViewItem>();

      if (mblnUseVirtualList)
      {
        this.VirtualMode = true;

        // Owner drawing is turned on only when check boxes or a small image list need custom
        // painting.
        this.OwnerDraw = CheckBoxes || (this.SmallImageList != null);

        // An object that yields no item, because no column Tag names a property, is skipped.
        foreach (object objObject in mobjObjects)
        {
          ExtendedListViewItem objItem = this.CreateItem(objObject);
          if (objItem != null)
          {
            mobjItems.Add(objItem);
          }
        }
        ApplyFilter();
      }
      else
      {
        this.VirtualMode = false;

        this.OwnerDraw = false;

        // Outside virtual mode, Items is filled directly and both lists stay equal, since no
        // filter is applied.
        this.Items.Clear();

        foreach (object objObject in mobjObjects)
        {
          ExtendedListViewItem objItem = this.CreateItem(objObject);
          if (objItem != null)
          {
            mobjItems.Add(objItem);
            mobjFilteredItems.Add(objItem);
            this.Items.Add(objItem);
          }
        }

      }


    }

    /// <summary>
    /// Null becomes an empty string, so missing values display and sort as blank.
    /// </summary>
    private string ConvertToString(object objValue)
    {
      if (objValue != null)
      {
        if (objValue is string)
        {
          return (string)objValue;
        }
        else
        {
          return objValue.ToString();
        }
      }
      else
      {
        return String.Empty;
      }
    }

    private ExtendedListViewItem CreateItem(object objObject)
    {
      ExtendedListViewItem objReturn = null;

      // A column without a non-empty string Tag produces no subitem, so subitems line up with the
      // tagged columns only.
      foreach (ColumnHeader objHeader in this.Columns)
      {
        string strProperty = objHeader.Tag as string;
        if (!string.IsNullOrEmpty(strProperty))
        {
          PropertyInfo objProperty = (PropertyInfo)objObject.GetType().GetProperty(strProperty);
          // The first tagged column builds the item and sets its check state, Tag, indent and
          // image key. Every later tagged column adds one subitem, which is blank when the
          // property is absent.
          if (objReturn == null)
          {
            if (objProperty != null)
            {
              objReturn = new ExtendedListViewItem(this.ConvertToString(objProperty.GetValue(objObject, null)));
            }
            else
            {
              objReturn = new ExtendedListViewItem(string.Empty);
            }


            if (!string.IsNullOrEmpty(this.CheckBoxBindingProperty))
            {
              PropertyInfo objChekedProperty = (PropertyInfo)objObject.GetType().GetProperty(this.CheckBoxBindingProperty);
              if (objChekedProperty != null)
              {
                objReturn.Checked = Convert.ToBoolean(objChekedProperty.GetValue(objObject, null));
                objReturn.IsChecked = objReturn.Checked;
              }
            }

            objReturn.Tag = objObject;

            if (!String.IsNullOrEmpty(this.mstrIndentMember))
            {
              PropertyInfo objIndentProperty = (PropertyInfo)objObject.GetType().GetProperty(this.mstrIndentMember);
              if (objIndentProperty != null)
              {
                // The indent value must be an int; any other value or a failing getter leaves
                // IndentCount at 0.
                try
                {
                  objReturn.IndentCount = (int)objIndentProperty.GetValue(objObject, null);
                }
                catch
                {
                  objReturn.IndentCount = 0;
                }
              }
              else
              {
                objReturn.IndentCount = 0;
              }
            }
            else
            {
              objReturn.IndentCount = 0;
            }

            if (!String.IsNullOrEmpty(this.mstrImageKeyMember))
            {
              PropertyInfo objImageKeyProperty = (PropertyInfo)objObject.GetType().GetProperty(this.mstrImageKeyMember);
              if (objImageKeyProperty != null)
              {
                // A non-string image key or a failing getter is ignored, and ImageKey keeps its
                // default.
                try
                {
                  objReturn.ImageKey = (string)objImageKeyProperty.GetValue(objObject, null);
                }
                catch
                {
                }
              }
            }

          }
          else
          {
            if (objProperty != null)
            {
              objReturn.SubItems.Add(this.ConvertToString(objProperty.GetValue(objObject, null)));
            }
            else
            {
              objReturn.SubItems.Add("");
            }
          }
        }
      }

      // Null when no column Tag names a property, and Bind then skips the object.
      return objReturn;
    }


    private bool IsFiltered(ExtendedListViewItem objItem)
    {
      //Filter is empty, we pass it all
      if (string.IsNullOrEmpty(this.mstrFilter))
      {
        return false;
      }

      //Now let's go over all the subitems and see if we find any matches
      foreach (ListViewItem.ListViewSubItem objSubItem in objItem.SubItems)
      {
        // SubItems holds the item's own text as its first entry, so the main column is searched
        // too. For example, filter "ab" keeps an item whose text is "xABy".
        if (objSubItem.Text.ToLowerInvariant().Contains(mstrFilter))
        {
          return false;
        }
      }

      return true;
    }

    #region Serialization

    /// <summary>
    /// Returning false from these ShouldSerialize methods keeps the Windows Forms designer from
    /// writing CheckedObjects, Filter, Objects and SelectedObjects into form code.
    /// </summary>
    private bool ShouldSerializeCheckedObjects()
    {
      return false;
    }

    private bool ShouldSerializeFilter()
    {
      return false;
    }

    private bool ShouldSerializeObjects()
    {
      return false;
    }

    private bool ShouldSerializeSelectedObjects()
    {
      return false;
    }

    #endregion
  }
}
