/*
 * Shows the values of an enum type in an image combo box, one item per value with its text taken
 * through a resource manager and an optional picture. _Populate puts the pictures into one
 * ImageList as bitmaps, maps each enum value to its image index, then adds the items.
 * OnEditValueChanged paints zero values in _NullColor, and the loading flag keeps change events
 * quiet during setup.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using System.Linq;
using SkiaSharp;
using SkiaSharp.Views.Desktop;
using Common_Extensions;
using Common_Extensions.Conversions;
using Common_Extensions.EnumAndResourceHelper;
using DevExpress.Utils.Editors;
using Common_Resource;

namespace Common_WinGUI.UserControls
{
  public class ucEnumImageLookup : DevExpress.XtraEditors.ImageComboBoxEdit
  {
    /// <summary>
    /// Fore color used while the value is empty; foreColor holds the color to restore, captured in
    /// OnLoaded, and is the default Color value before then.
    /// </summary>
    public System.Drawing.Color _NullColor { get; set; } = System.Drawing.Color.DimGray;
    private System.Drawing.Color foreColor;
    System.Windows.Forms.ImageList imageListCtrl = new();
    public System.Type enumType;
    IEnumerable<object> dataSource;
    /// <summary>
    /// While true, OnEditValueChanged skips the base call, so handlers do not see values set by the
    /// constructor or _Populate.
    /// </summary>
    public bool loading;
    private System.ComponentModel.IContainer components;

    public ucEnumImageLookup()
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
      // Runs even while loading; since the constructor sets NullText to an empty string, this
      // branch stays off until NullText gets text, after which a value converting to 0 is cleared
      // to null and drawn in _NullColor.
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

    public void _Populate(Type t, ResourceManager _resource = null, bool sort = true, bool withNull = false, string NullText = "(Not Selected)", int NullValue = 0, ResourceManager imageResources = null)
    {
      Dictionary<int, SKImage> images = t.ToEnumImageListStruct(imageResources);
      // An empty dictionary becomes null so the other overload leaves the image lists unassigned.
      if (images != null && images.Count() == 0)
      {
        images = null;
      }
      _Populate(t, _resource, sort, withNull, NullText, NullValue, images);
    }

    public void _Populate(Type t, ResourceManager _resource = null, bool sort = true, bool withNull = false, string NullText = "(Not Selected)", int NullValue = 0, Dictionary<int, SKImage> images = null)
    {
      if (t == null)
        return;
      Dictionary<int, int> imagesList = new();
      if (images != null)
      {
        // idx advances only for non-null images, so indices stay contiguous: keys 1, 2, 3 with
        // image 2 null map 1 to 0 and 3 to 1.
        int idx = 0;
        foreach (int i in images.Keys)
        {
          if (images[i] != null)
          {
            imageListCtrl.Images.Add(images[i].ToBitmap());
            imagesList.Add(i, idx);
            idx++;
          }
        }
        Properties.LargeImages = imageListCtrl;
        Properties.HtmlImages = imageListCtrl;
        Properties.SmallImages = imageListCtrl;
      }

      loading = true;
      try
      {
        IEnumerable<EnumListStruct> d = t.ToEnumListStruct(_resource, imagesList);
        // The extra entry is added only when no enum value already has NullValue as its Id; it
        // goes last, and sorting may move it.
        if (withNull && !d.Where(t0 => t0.Id == NullValue).Any())
        {
          EnumListStruct nullValue = new()
          {
            Id = NullValue,
            Name = NullText
          };
          d = d.Concat(new EnumListStruct[] { nullValue });
        }
        if (sort)
          d = d.OrderBy(b => b.Name);
        dataSource = d;
        foreach (EnumListStruct e in dataSource)
        {
          Properties.Items.Add(e.Name, e.Id, e.ImageId);
        }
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
