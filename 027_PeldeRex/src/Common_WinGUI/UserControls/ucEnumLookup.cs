/*
 * Binds the values of an enum type to a lookup editor that shows a single Name column and returns
 * the Id as its value. _Populate builds the column once through _PopulateColumns, creates the
 * entries with names from an optional resource manager, and assigns them as DataSource.
 * OnEditValueChanged paints zero values in _NullColor once NullText has text, and the loading flag
 * keeps change events quiet during setup.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using System.Linq;
using Common_Extensions;
using Common_Extensions.Conversions;
using Common_Extensions.EnumAndResourceHelper;
using DevExpress.Data;
using DevExpress.XtraEditors.Controls;
using Common_WinGUI.UserControls;
using Common_WinGUI.Properties;

namespace Common_WinGUI.UserControls
{
  public class ucEnumLookup : DevExpress.XtraEditors.LookUpEdit
  {
    public System.Drawing.Color _NullColor { get; set; } = System.Drawing.Color.DimGray;
    public System.Type enumType;
    IEnumerable<object> dataSource;
    /// <summary>
    /// Set once the column exists; later calls to _PopulateColumns return at once, so the sort
    /// choice of the first call stays in effect.
    /// </summary>
    bool columnPopulated = false;
    public bool loading;
    System.Drawing.Color foreColor;
    private System.ComponentModel.IContainer components;

    public ucEnumLookup()
    {
      loading = true;
      InitializeComponent();
      this.Properties.NullText = "";
      loading = false;
    }
    protected override void OnLoaded()
    {
      base.OnLoaded();
      foreColor = ForeColor;
    }

    public int _SelectedId
    {
      get
      {
        if (EditValue == null)
        {
          return 0;
        }
        // Null reads as 0; any other value must be a boxed int.
        return (int)EditValue;
      }
      set
      {
        EditValue = value;
      }
    }

    protected override void OnEditValueChanged()
    {
      if (!loading)
      {
        base.OnEditValueChanged();
      }
      if (EditValue.ToInt(0) == 0 && !string.IsNullOrEmpty(Properties.NullText))
      {
        EditValue = null;
        ForeColor = _NullColor;
      }
      else
      {
        ForeColor = foreColor;
      }
    }

    public void _Populate(Type t, ResourceManager _resource = null, bool sort = true, bool withNull = false, string NullText = "(Not Selected)", int NullValue = 0)
    {
      if (t == null)
        return;
      loading = true;
      try
      {
        // Sorting here comes from the Name column's sort order rather than from reordering the
        // entries as ucEnumImageLookup does.
        _PopulateColumns(t, sort);

        IEnumerable<EnumListStruct> d = t.ToEnumListStruct(_resource, null);


        // The extra entry is added only if no enum value already uses NullValue.
        if (withNull && !d.Where(t0 => t0.Id == NullValue).Any())
        {
          EnumListStruct nullValue = new EnumListStruct()
          {
            Id = NullValue,
            Name = NullText
          };
          d = d.Concat(new[] { nullValue });
        }
        dataSource = d;
        base.Properties.DataSource = dataSource;
        if (EditValue == null)
        {
          EditValue = NullValue;
        }
      }
      finally
      {
        loading = false;
      }
    }

    public void _PopulateColumns(System.Type t, bool sort)
    {
      if (columnPopulated)
        return;
      this.Properties.Columns.Clear();
      this.Properties.Columns.Add(new LookUpColumnInfo("Name", Resources.ucEnumLookup_EnumNameCaption, 0,
          DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Default,
          sort ? ColumnSortOrder.Ascending : ColumnSortOrder.None,
          DevExpress.Utils.DefaultBoolean.Default));
      Properties.DisplayMember = "Name";
      // Binding is by property name, so these strings must match the Name and Id members of
      // EnumListStruct.
      Properties.ValueMember = "Id";
      columnPopulated = true;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      components = new System.ComponentModel.Container();
    }

  }
}
