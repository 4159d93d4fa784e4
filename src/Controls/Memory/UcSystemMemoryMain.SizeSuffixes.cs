/*
 * Gives the memory control one shared list of localized storage unit names, ordered from bytes up
 * to yottabytes.
 */
using MelneZo.QuickCPU.Langauge;
using System;
using System.Net.NetworkInformation;
using System.Windows.Forms;

namespace MelneZo.QuickCPU.Controls.Memory
{
    public partial class UcSystemMemoryMain : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Index 0 is bytes and each later index is the next larger unit; the labels are read from
        /// the language strings once, when the type is initialized.
        /// </summary>
        private static readonly String[] SizeSuffixes = { Langauge.Strings.Commons.Common.Bytes, Langauge.Strings.Commons.Common.KB, Langauge.Strings.Commons.Common.MB, Langauge.Strings.Commons.Common.GB, Langauge.Strings.Commons.Common.TB, Langauge.Strings.Commons.Common.PB, Langauge.Strings.Commons.Common.EB, Langauge.Strings.Commons.Common.ZB, Langauge.Strings.Commons.Common.YB };
    }
}
