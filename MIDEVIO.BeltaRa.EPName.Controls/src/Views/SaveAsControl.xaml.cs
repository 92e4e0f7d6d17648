/*
 * Wraps a ProductPicker and the boxes for company name, remark, folder and options. Each is
 * exposed as a property that reads or writes the control itself, so no value is kept apart from
 * the controls. Input_Changed rebuilds the file name shown in fileNameBox from ProductCode and
 * these boxes, and the save button only raises SaveAs.
 */
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using MIDEVIO.BeltaRa.EPName.Controls.Models;

namespace MIDEVIO.BeltaRa.EPName.Controls.Views
{
    /// <summary>
    /// 另存内容：产品选择、公司名称、内容描述、默认路径及各选项，以及由它们组成的文件名。
    /// 保存按钮引发冒泡的 SaveAs 事件。
    /// </summary>
    [ComVisible(false)]
    public partial class SaveAsControl : UserControl
    {
        public static readonly RoutedEvent SaveAsEvent = EventManager.RegisterRoutedEvent("SaveAs", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(SaveAsControl));

        public event RoutedEventHandler SaveAs
        {
            add { AddHandler(SaveAsEvent, value); }
            remove { RemoveHandler(SaveAsEvent, value); }
        }

        public SaveAsControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Passes through to the picker, so setting it reloads the picker's categories.
        /// </summary>
        public int CityID
        {
            get { return productPicker.CityID; }
            set { productPicker.CityID = value; }
        }

        public string CompanyName
        {
            get { return companyNameBox.Text; }
            set { companyNameBox.Text = value; }
        }

        public string ProductRemark
        {
            get { return productRemarkBox.Text; }
            set { productRemarkBox.Text = value; }
        }

        public string DefautPath
        {
            get { return defautPathBox.Text; }
            set { defautPathBox.Text = value; }
        }

        public bool IsDefautPath
        {
            // An indeterminate check box, with IsChecked null, reads as false like an unchecked
            // one.
            get { return isDefautPathBox.IsChecked == true; }
            set { isDefautPathBox.IsChecked = value; }
        }

        public bool IsCloseBySave
        {
            get { return isCloseBySaveBox.IsChecked == true; }
            set { isCloseBySaveBox.IsChecked = value; }
        }

        public bool IsCountSuffix
        {
            get { return isCountSuffixBox.IsChecked == true; }
            set { isCountSuffixBox.IsChecked = value; }
        }

        /// <summary>
        /// Read straight from the picker, so each is null when that pick is unset.
        /// </summary>
        public string ProductCode { get { return productPicker.ProductCode; } }
        public Category SelectedCategory { get { return productPicker.SelectedCategory; } }
        public Product SelectedProduct { get { return productPicker.SelectedProduct; } }
        public PaperItem SelectedPaper { get { return productPicker.SelectedPaper; } }
        public SizeItem SelectedSize { get { return productPicker.SelectedSize; } }
        public Quantity SelectedQuantity { get { return productPicker.SelectedQuantity; } }
        public FaceType SelectedFaceType { get { return productPicker.SelectedFaceType; } }
        public CellCount SelectedCellCount { get { return productPicker.SelectedCellCount; } }
        public PieceCount SelectedPieceCount { get { return productPicker.SelectedPieceCount; } }

        /// <summary>
        /// The product code, company name and remark joined with '_'. With IsCountSuffix, "_N" is
        /// added, N the first number from 1 for which DefautPath holds no file of that name.
        /// </summary>
        public string FileName
        {
            get
            {
                // Empty parts are skipped so that no '_' is doubled: code A_B, no company and
                // remark R give A_B_R.
                string name = string.Join("_", new[] { ProductCode, CompanyName, ProductRemark }.Where(part => !string.IsNullOrEmpty(part)));
                if (IsCountSuffix)
                {
                    int count = 1;
                    // Looks for name_N with any extension. With A_B_1.pdf and A_B_2.doc in the
                    // folder, the loop stops at 3, and a missing or empty DefautPath stops it at
                    // 1. The disk is read on every get.
                    while (Directory.Exists(DefautPath) && Directory.GetFiles(DefautPath, name + "_" + count + ".*").Length > 0)
                    {
                        count++;
                    }
                    // The suffix is added even when count stays at 1.
                    name += "_" + count;
                }
                return name;
            }
        }

        public ParseResult Parse(string name)
        {
            // Delegates to the picker, which sets its boxes and raises its own events.
            return productPicker.Parse(name);
        }

        private void Input_Changed(object sender, RoutedEventArgs e)
        {
            // Recomputed on each input, so a count suffix reflects the folder at that moment.
            fileNameBox.Text = FileName;
        }

        private void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            // Raised with this control as the source, so handlers can read FileName and the other
            // properties from it.
            RaiseEvent(new SaveAsEventArgs(SaveAsEvent, this));
        }
    }
}
