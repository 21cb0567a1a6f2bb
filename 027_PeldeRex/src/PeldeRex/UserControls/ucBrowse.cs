/*
 * Provides a button editor that opens a folder or file picker, chosen by _BrowseType, and writes
 * the chosen path into its Text. The dialog starts at _DefaultLocation when that directory exists,
 * and it is owned by the containing form when one is found. _Selected is raised only when the
 * chosen path exists on disk. IsValidPath repeats that existence check on the current Text, and
 * HaveWritePermission tests writability by actually creating and deleting a file.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace PeldeRex.UserControls
{
    public class ucBrowse : ucButtonEdit
    {
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// 浏览窗口打开时，默认展现的地址
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string _DefaultLocation { get; set; } = "";
        public event EventHandler _Selected;
        /// <summary>
        /// 浏览类型：文件夹/文件
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public BrowseTypeEnum _BrowseType { get; set; }
        public ucBrowse()
        {
            InitializeComponent();
            ButtonClick += UcBrowse_ButtonClick;
        }

        private void UcBrowse_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            if (_BrowseType == BrowseTypeEnum.Folder)
            {
                using (FolderBrowserDialog fd = new FolderBrowserDialog())
                {
                    if (Directory.Exists(_DefaultLocation))
                        fd.SelectedPath = _DefaultLocation;

                    var form = FindForm();
                    // Without a parent form the dialog is shown with no owner.
                    var fdRes = (form == null) ? fd.ShowDialog() : fd.ShowDialog(form);
                    if (fdRes == DialogResult.OK)
                    {
                        // Text is updated before the existence check, so a path that no longer
                        // exists still lands in the box but raises no event.
                        Text = fd.SelectedPath;
                        if (Directory.Exists(fd.SelectedPath))
                        {
                            if (_Selected != null)
                            {
                                _Selected(this, new EventArgs()); //这里Selected事件代表的是包含合法路径但不一定可写(可写判定为HaveWritePermission()==true)
                            }
                        }
                    }
                }
            }
            else
            {
                using (OpenFileDialog fd = new OpenFileDialog())
                {
                    // In file mode the default location is used only as the starting directory,
                    // not as a preselected file name.
                    if (Directory.Exists(_DefaultLocation))
                        fd.InitialDirectory = _DefaultLocation;

                    var form = FindForm();
                    var fdRes = (form == null)? fd.ShowDialog(): fd.ShowDialog(form);
                    if (fdRes == DialogResult.OK)
                    {
                        Text = fd.FileName;
                        if (File.Exists(fd.FileName))
                        {
                            if (_Selected != null)
                            {
                                _Selected(this, new EventArgs()); //这里Selected事件代表的是包含合法路径可以和不一定可写(可写判定为HaveWritePermission()==true)
                            }
                        }
                    }
                }
            }
        }
            /// <summary>
            /// 判定 ucBrowse.Text 是否是存在的路径
            /// </summary>
        public bool IsValidPath()
        {
            // Folder mode checks for a directory and file mode for a file; an empty or malformed
            // Text yields false.
            if (_BrowseType == BrowseTypeEnum.Folder)
            {
                return Directory.Exists(Text);
            }
            else
            {
                return File.Exists(Text);
            }
        }
        /// <summary>
        /// 检查是否有权限
        /// </summary>
        public bool HaveWritePermission()
        {
            string tmpPath = "";
            if (_BrowseType == BrowseTypeEnum.Folder)
            {
                tmpPath = Text;
            }
            else
            {
                try
                {
                    // In file mode the test runs in the file's parent directory; a path that
                    // GetDirectoryName rejects returns false.
                    tmpPath = Path.GetDirectoryName(Text);
                }
                catch
                {
                    return false;
                }
            }

            try
            {
                // Ensures exactly one separator, e.g. C:\Data becomes C:\Data\permissionTest.txt;
                // a null directory throws here and is caught, returning false.
                if (tmpPath.EndsWith("\\"))
                    tmpPath = tmpPath + "permissionTest.txt";
                else
                    tmpPath = tmpPath + "\\permissionTest.txt";
                // Writing and then deleting a real file is the test itself: any exception while
                // creating, writing or deleting means false.
                using (StreamWriter sw = new StreamWriter(tmpPath))
                {
                    sw.WriteLine("is valid");
                    sw.Close();
                    sw.Dispose();
                }
                System.IO.File.Delete(tmpPath);
                return true;
            }
            catch
            {
                return false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        /// <summary>
        /// Any value other than Folder takes the file branch in every method.
        /// </summary>
        public enum BrowseTypeEnum
        {
            Folder,
            File
        }
    }
}
