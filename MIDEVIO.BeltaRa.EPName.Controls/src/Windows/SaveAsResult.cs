/*
 * Settable container for the values the save-as window hands back after a successful save: product
 * code, company name, remark, close-after-save flag and the final save path.
 */
using System.Runtime.InteropServices;

namespace MIDEVIO.BeltaRa.EPName.Controls.Windows
{
    /// <summary>
    /// 对话框返回结果的类型
    /// </summary>
    [GuidAttribute("935003D5-C23B-40DE-825C-E1AF14FB283A")]
    [ClassInterface(ClassInterfaceType.None)]
    public class SaveAsResult : ISaveAsResult
    {
        public string ProductCode { get; set; }
        public string CompanyName { get; set; }
        public string ProductRemark { get; set; }
        public bool IsCloseBySave { get; set; }
        public string SavePath { get; set; }
        public SaveAsResult() : base() { }
    }
}
