// Example host of the save-as dialog, for Windows only (WPF does not run under Mono). It does the
// drawing program's part: creates SaveAsWindow, sets FileFormat, opens the picker for a document
// name and prints the SaveAsResult.
using System;
using MIDEVIO.BeltaRa.EPName.Controls.Windows;

namespace SaveAsExample
{
    public static class Program
    {
        /// <summary>
        /// Arguments: the file format (cdr or ai) and optionally the open document's name.
        /// </summary>
        [STAThread]
        public static int Main(string[] args)
        {
            SaveAsWindow window = new SaveAsWindow() { FileFormat = args.Length > 0 ? args[0] : "cdr" };
            if (!window.ShowPicker(args.Length > 1 ? args[1] : null))
            {
                Console.WriteLine("Nothing was saved.");
                return 1;
            }
            SaveAsResult result = window.SaveAsResult;
            Console.WriteLine("ProductCode: {0}", result.ProductCode);
            Console.WriteLine("CompanyName: {0}", result.CompanyName);
            Console.WriteLine("ProductRemark: {0}", result.ProductRemark);
            Console.WriteLine("IsCloseBySave: {0}", result.IsCloseBySave);
            Console.WriteLine("SavePath: {0}", result.SavePath);
            return 0;
        }
    }
}
