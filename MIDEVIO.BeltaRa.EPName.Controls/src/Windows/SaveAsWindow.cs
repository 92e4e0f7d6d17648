/*
 * Runs a modal save-as dialog. ShowPicker loads stored settings from SettingDB into the embedded
 * saveAsControl, records the document name and owner, and shows the window. On load, the control
 * is pre-filled by parsing the document name. The save handler checks ten required fields,
 * resolves a target path, builds a SaveAsResult, writes the chosen options back to SettingDB and
 * closes with a true dialog result.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Markup;
using MIDEVIO.BeltaRa.EPName.Controls.Ini;
using MIDEVIO.BeltaRa.EPName.Controls.Views;
using Microsoft.Win32;
using System.IO;

namespace MIDEVIO.BeltaRa.EPName.Controls.Windows
{
    [Guid("347DC7C2-4347-46A7-B437-60D0ACA261E9")]
    [ClassInterface(ClassInterfaceType.None)]
    public partial class SaveAsWindow : Window, ISaveAsWindow, IComponentConnector
    {
        /// <summary>
        /// Maps a normalised format key to its SaveFileDialog filter; the save handler accepts only
        /// keys present here.
        /// </summary>
        private static Dictionary<string, string>FormatDict = new Dictionary<string, string>();
        static SaveAsWindow()
        {
            FormatDict.Add("cdr", "CDR - CroelDRAW (*.cdr)|*.cdr");
            FormatDict.Add("ai", "Adobe Illustrator (*.ai)|*.ai");
        }
        /// <summary>
        /// Set by ShowPicker before ShowDialog so the Loaded handler can read it; null or empty
        /// skips parsing.
        /// </summary>
        string DocumentName = string.Empty;
        public SaveAsWindow()
        {
            this.InitializeComponent();
            this.Loaded += new RoutedEventHandler(SaveAsWindow_Loaded);
        }

        /// <summary>
        /// Ignores events that are not SaveAsEventArgs or carry no SaveAsControl; otherwise either
        /// warns about missing fields or saves and closes.
        /// </summary>
        private void SaveAs_OnClick(object sender, RoutedEventArgs e)
        {
            SaveAsEventArgs result = e as SaveAsEventArgs;
            if (result != null && result.SaveAsControl != null)
            {
                StringBuilder sb = new StringBuilder();
                // Each missing field appends its label plus ", " in a fixed order, so one warning
                // lists every gap.
                if (result.SaveAsControl.SelectedCategory == null)
                {
                    sb.Append("类型, ");
                }
                if (result.SaveAsControl.SelectedProduct == null)
                {
                    sb.Append("名称, ");
                }
                if (result.SaveAsControl.SelectedPaper == null)
                {
                    sb.Append("纸张, ");
                }
                if (result.SaveAsControl.SelectedSize == null)
                {
                    sb.Append("尺寸, ");
                }
                if (result.SaveAsControl.SelectedQuantity == null)
                {
                    sb.Append("印量, ");
                }
                if (result.SaveAsControl.SelectedFaceType == null)
                {
                    sb.Append("面数, ");
                }
                if (result.SaveAsControl.SelectedCellCount == null)
                {
                    sb.Append("模数, ");
                }
                if (result.SaveAsControl.SelectedPieceCount == null)
                {
                    sb.Append("件数, ");
                }
                if (string.IsNullOrEmpty(result.SaveAsControl.CompanyName))
                {
                    sb.Append("公司名称, ");
                }
                if (string.IsNullOrEmpty(result.SaveAsControl.ProductRemark))
                {
                    sb.Append("内容描述, ");
                }
                if (sb.Length > 0)
                {
                    // For example, missing category and paper build "类型, 纸张, ", which trims to
                    // "类型, 纸张"; the window stays open.
                    string missingNames = sb.ToString().TrimEnd(' ', ',');
                    sb.Clear();
                    sb.AppendFormat("请选择或设置下列属性:\r\n{0}",missingNames);
                    MessageBox.Show(sb.ToString(), "警告", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
                else
                {
                    // Normalised as in ShowPicker, so " CDR " matches cdr; an unknown format
                    // returns silently and the window stays open.
                    string format = (this.FileFormat ?? string.Empty).Trim().ToLower();
                    if (FormatDict.ContainsKey(format) == false)
                    {
                        return;
                    }
                    string filter = FormatDict[format];
                    string path = null;
                    // The dialog appears when the default path is off or empty; otherwise the
                    // stored folder is used without a prompt or overwrite check.
                    if (!result.SaveAsControl.IsDefautPath ||
                    (string.IsNullOrEmpty(result.SaveAsControl.DefautPath)))
                    {
                        SaveFileDialog dialog = new SaveFileDialog()
                        {
                            DefaultExt = format,
                            AddExtension = true,
                            OverwritePrompt = true,
                            Filter = filter,
                            FileName = result.SaveAsControl.FileName,
                        };
                        if (dialog.ShowDialog() == true)
                        {
                            path = dialog.FileName;
                        }
                        else
                        {
                            // Cancelling leaves the window open and SaveAsResult unchanged.
                            return;
                        }

                    }
                    else
                    {
                        // For example, folder dir and file name card give dir\card, which the
                        // extension check below turns into dir\card.cdr.
                        path = Path.Combine(result.SaveAsControl.DefautPath, result.SaveAsControl.FileName);
                    }
                    // The extension is appended if it is missing, including on the default-path
                    // branch, which has no dialog to add it. The check ignores case, so "a.CDR"
                    // stays as it is.
                    if (!path.EndsWith("." + format, StringComparison.OrdinalIgnoreCase))
                    {
                        path += "." + format;
                    }
                    // SaveAsResult is assigned only here, right before the window closes with a
                    // true result.
                    this.SaveAsResult = new SaveAsResult()
                    {
                        ProductCode = result.SaveAsControl.ProductCode,
                        ProductRemark = result.SaveAsControl.ProductRemark,
                        CompanyName = result.SaveAsControl.CompanyName,
                        IsCloseBySave = result.SaveAsControl.IsCloseBySave,
                        SavePath = path
                    };
                    // These values are loaded back into the control on the next ShowPicker call;
                    // CityID is read there but never written here.
                    SettingDB.CompanyName = result.SaveAsControl.CompanyName;
                    SettingDB.IsDefautPath = result.SaveAsControl.IsDefautPath;
                    SettingDB.DefautPath = result.SaveAsControl.DefautPath;
                    SettingDB.IsCloseBySave = result.SaveAsControl.IsCloseBySave;
                    SettingDB.IsCountSuffix = result.SaveAsControl.IsCountSuffix;
                    this.DialogResult = true;
                    this.Close();
                }
            }
        }

        public string FileFormat { get; set; }
        public SaveAsResult SaveAsResult { get; private set; }
        #region ISaveAsWindow 成员
        public bool ShowPicker()
        {
            return ShowPicker(IntPtr.Zero, null);
        }

        public bool ShowPicker(string docName)
        {
            return ShowPicker(IntPtr.Zero, docName);
        }

        public bool ShowPicker(IntPtr hOwner)
        {
            return ShowPicker(hOwner, null);
        }

        /// <summary>
        /// The three shorter overloads call this one, passing IntPtr.Zero for no owner and null for
        /// no document name.
        /// </summary>
        public bool ShowPicker(IntPtr hOwner, string docName)
        {
            string format = (this.FileFormat ?? string.Empty).Trim().ToLower();
            if (FormatDict.ContainsKey(format) == false)
            {
                // A missing or unknown format falls back to cdr, so the save handler's lookup
                // succeeds.
                FileFormat = "cdr";
            }
            this.saveAsControl.CityID = SettingDB.CityID;
            this.saveAsControl.CompanyName = SettingDB.CompanyName;
            this.saveAsControl.IsDefautPath = SettingDB.IsDefautPath;
            this.saveAsControl.DefautPath = SettingDB.DefautPath;
            this.saveAsControl.IsCloseBySave = SettingDB.IsCloseBySave;
            this.saveAsControl.IsCountSuffix = SettingDB.IsCountSuffix;
            this.DocumentName = docName;

            // Sets a native handle as the owner; IntPtr.Zero means no owner, and the window is
            // then centred on screen.
            WindowInteropHelper helper = new WindowInteropHelper(this)
            {
                Owner = hOwner
            };
            if (helper.Owner == IntPtr.Zero)
            {
                this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }
            else
            {
                this.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
            // Blocks until the window closes; a null result, or closing without saving, yields
            // false.
            bool? result = this.ShowDialog();
            if (result == null)
            {
                return false;
            }
            return result.Value;
        }

        #endregion
        private void SaveAsWindow_Loaded(object sender, RoutedEventArgs e)
        {
            if(string.IsNullOrEmpty(DocumentName) == false)
            {
                // Only the bare file name is parsed; for example, a document name ending in
                // card.cdr passes card.
                saveAsControl.Parse(Path.GetFileNameWithoutExtension(DocumentName));
            }
        }
    }
}
