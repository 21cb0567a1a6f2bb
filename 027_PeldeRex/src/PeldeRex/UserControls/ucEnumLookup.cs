namespace PeldeRex
{
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.Utils;
    using DevExpress.Data;
    using PeldeRex.Properties;
    using ZalraVia;
    using ZalraVia.EnumAndResourceHelper;
    using ZalraVia.Conversions;
    using System.ComponentModel;
    using System.Drawing;
    using System.Resources;
    using System.Collections.Generic;
    using System.Linq;
    using System;
    using System.Windows.Forms;
    using SkiaSharp.Views.Desktop;
    using SkiaSharp;

    namespace UserControls
    {
        public class ucEnumImageLookup : DevExpress.XtraEditors.ImageComboBoxEdit
        {

            public Color _NullColor { get; set; } = Color.DimGray;

            private Color foreColor;
            public Type enumType;
            private IEnumerable<object> dataSource;
            private ImageList imageListCtrl = new ImageList();
            public bool loading;
            private IContainer components;

            public ucEnumImageLookup()
            {
                loading = true;
                InitializeComponent();
                Properties.NullText = "";
                loading = false;
            }

            protected override void OnLoaded()
            {
                base.OnLoaded();
                // The colour is taken once loading has finished, so that after a dimmed empty
                // selection the designer or form colour can be put back.
                foreColor = ForeColor;
            }
            /// <summary>
            /// The value of the selected item (0 when nothing is selected)
            /// </summary>
            public int _SelectedId
            {
                get
                {
                    if (EditValue == null) { return 0; }
                    // The getter casts straight to int, so EditValue has to hold a boxed int; the
                    // values added in _Populate are all ints.
                    return (int)EditValue;
                }
                set
                {
                    EditValue = value;
                }
            }

            protected override void OnEditValueChanged()
            {
                // While _Populate or the constructor has loading set, the base change event is
                // held back, so filling the items does not reach handlers or data binding as an
                // edit by the user.
                if (!loading) { base.OnEditValueChanged(); }
                // Only when NullText is non-empty is 0 shown as no selection: EditValue becomes
                // null and the text is drawn in _NullColor. The constructor sets NullText to "",
                // so this branch stays off until a caller sets a NullText.
                if (EditValue.ToInt() == 0 && !string.IsNullOrEmpty(Properties.NullText))
                {
                    // Setting EditValue here raises this method again; that nested pass sees null,
                    // ToInt turns it into 0 and the branch runs once more, which ends because the
                    // value is then already null.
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
                //check if imageResource contains enough resources to be used as image
                var images = t.ToEnumImageListStruct(imageResources);
                if (images != null)
                {
                    // An empty image dictionary is treated like no images at all, so no image list
                    // is attached and each item keeps its ImageId from a mapping that has no
                    // entries.
                    if (images.Count() == 0)
                        images = null;
                }
                _Populate(t, _resource, sort, withNull, NullText, NullValue, images);
            }

            public void _Populate(Type t, ResourceManager _resource = null, bool sort = true, bool withNull = false, string NullText = "(Not Selected)", int NullValue = 0, Dictionary<int, SKImage> images = null)
            {
                if (t == null) { return; }

                //mapping from enum to index number in the imagelist
                var enumIndexMapping = new Dictionary<int, int>();

                //the index number in the imagelist instance will be based on the order of the keys in the dictionary collection
                if (images != null)
                {
                    var imageIndex = 0;
                    // Image indexes follow the order of the keys in the dictionary: for keys {5,
                    // 2, 9} the mapping is 5→0, 2→1 and 9→2.
                    foreach (var _id in images.Keys)
                    {
                        if (images[_id] != null)
                        {//add the image to the imagelist instance

                            // A key whose image is null gets no bitmap in the list and no entry
                            // in the mapping, so the index advances only with the list.
                            imageListCtrl.Images.Add(images[_id].ToBitmap());
                            //add the enum value to to the mapping
                            enumIndexMapping.Add(_id, imageIndex);
                            imageIndex++;
                        }
                    }

                    // The same ImageList serves the large, small and HTML images, so the indexes
                    // in the mapping are valid for every view.
                    Properties.LargeImages = imageListCtrl;
                    Properties.HtmlImages = imageListCtrl;
                    Properties.SmallImages = imageListCtrl;
                }

                // From here to the finally block, changes to EditValue skip the base change event;
                // the finally block turns loading off again even when ToEnumListStruct throws.
                loading = true;
                try
                {
                    var enumListStructs = t.ToEnumListStruct(_resource, enumIndexMapping);
                    //add a null value if necessary
                    if (withNull && !enumListStructs.Where(t0 => t0.Id == NullValue).Any())
                    {
                        var nullEnumStruct = new EnumListStruct() { Id = NullValue, Name = NullText };
                        enumListStructs = enumListStructs.Concat(new EnumListStruct[] { nullEnumStruct });
                    }

                    //sort alphabetically
                    if (sort) { enumListStructs = enumListStructs.OrderBy(b => b.Name); }

                    //set the datasource
                    dataSource = enumListStructs;

                    //populate the items collection with values to display
                    foreach (EnumListStruct enumListStruct in dataSource)
                    {
                        // Items are only added and never cleared, so each extra call to _Populate
                        // appends a full second set.
                        Properties.Items.Add(enumListStruct.Name, enumListStruct.Id, enumListStruct.ImageId);
                    }

                    //select the null value if nothing is selected
                    if (EditValue == null) { EditValue = NullValue; }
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
                components = new Container();
            }
        }
        public class ucEnumLookup : DevExpress.XtraEditors.LookUpEdit
        {

            public Color _NullColor { get; set; } = Color.DimGray;

            public Type enumType;
            private IEnumerable<object> dataSource;
            private bool columnPopulated;
            public bool loading;
            private Color foreColor;
            private IContainer components;

            public ucEnumLookup()
            {
                loading = true;
                InitializeComponent();
                Properties.NullText = "";
                loading = false;
            }

            protected override void OnLoaded()
            {
                base.OnLoaded();
                foreColor = ForeColor;
            }
            /// <summary>
            /// The value of the selected item (0 when nothing is selected)
            /// </summary>
            public int _SelectedId
            {
                get
                {
                    if (EditValue == null) { return 0; }
                    return (int)EditValue;
                }
                set
                {
                    EditValue = value;
                }
            }

            protected override void OnEditValueChanged()
            {
                //don't reset so that data binding can be applied
                if (!loading) { base.OnEditValueChanged(); }
                if (EditValue.ToInt() == 0 && !string.IsNullOrEmpty(Properties.NullText))
                {
                    EditValue = null;
                    ForeColor = _NullColor;
                }
                else
                {
                    ForeColor = foreColor;
                }
            }

            /// <summary>
            /// Populates the lookup with the values of an enumeration type
            /// </summary>
            /// <param Name="sort">Specify if the data source should be sorted alphabetically in ascending order</param>
            /// <param Name="withNull">Specify if the Null value should be included in the data source</param>
            public void _Populate(Type t, ResourceManager _resource = null, bool sort = true, bool withNull = false, string NullText = "(Not Selected)", int NullValue = 0)
            {
                if (t == null) { return; }
                loading = true;
                try
                {
                    enumType = t;
                    //populate the column for the Enum description
                    _PopulateColumns(t, sort);

                    var enumListStructs = t.ToEnumListStruct(_resource, null);

                    //add a null value is necessary
                    if (withNull && !enumListStructs.Where(t0 => t0.Id == NullValue).Any())
                    {
                        var nullEnumStruct = new EnumListStruct() { Id = NullValue, Name = NullText };
                        enumListStructs = enumListStructs.Concat(new EnumListStruct[] { nullEnumStruct });
                    }

                    //set the datasource
                    this.dataSource = enumListStructs;
                    // The lookup binds to the list through Name and Id; DisplayMember and
                    // ValueMember were set in _PopulateColumns, which runs just before.
                    Properties.DataSource = dataSource;

                    //select the null value if nothing is selected
                    if (EditValue == null)
                        EditValue = NullValue;
                }
                finally
                {
                    loading = false;
                }
            }

            /// <summary>
            /// Populates the lookupedit columns
            /// </summary>
            public void _PopulateColumns(Type t, bool sort)
            {
                // This guard makes the method run only once per control, however often _Populate
                // is called.
                if (columnPopulated) { return; }

                //clear the columns first
                Properties.Columns.Clear();

                //add the Name column
                Properties.Columns.AddRange(new LookUpColumnInfo[]
                {
                new LookUpColumnInfo("Name", Resources.ucEnumLookup_EnumNameCaption, 0,FormatType.None, "", true, HorzAlignment.Default, sort ? ColumnSortOrder.Ascending : ColumnSortOrder.None,DefaultBoolean.Default) ,
                });

                //make the name the display and value the value of the collection respectively
                Properties.DisplayMember = "Name";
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
                components = new Container();
            }
        }

    }
}
