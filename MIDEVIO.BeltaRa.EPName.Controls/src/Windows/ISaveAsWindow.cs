/*
 * Declares COM-visible interfaces for a save-as picker: four ShowPicker overloads, optionally
 * taking an owner window handle and a document name, report a bool, and SaveAsResult exposes what
 * was entered.
 */
namespace MIDEVIO.BeltaRa.EPName.Controls.Windows {
    using System;
    using System.Runtime.InteropServices;
    
    
    [Guid("3DA9DD62-C82A-4C91-A9A9-5BE4A16F284A")]
    public interface ISaveAsResult
    {
        [DispId(1)]
        string ProductCode
        {
            get;
        }

        [DispId(2)]
        string CompanyName
        {
            get;
        }

        [DispId(3)]
        string ProductRemark
        {
            get;
        }

        [DispId(4)]
        bool IsCloseBySave
        {
            get;
        }

        /// <summary>
        /// SavePath is the only settable member of the result.
        /// </summary>
        [DispId(5)]
        string SavePath
        {
            get;
            set;
        }
    }

    [Guid("EA2FD267-EBCA-4A06-8F51-4A28E5D36A64")]
    public interface ISaveAsWindow
    {
        [DispId(0)]
        SaveAsResult SaveAsResult
        {
            get;
        }

        /// <summary>
        /// Each overload carries its own DispId, since COM dispatch does not resolve overloads by
        /// signature.
        /// </summary>
        [DispId(1)]
        bool ShowPicker(IntPtr hOwner, string docName);

        [DispId(2)]
        bool ShowPicker(IntPtr hOwner);

        [DispId(3)]
        bool ShowPicker(string docName);

        [DispId(4)]
        bool ShowPicker();

        [DispId(5)]
        string FileFormat
        {
            get;
            set;
        }
    }
}
