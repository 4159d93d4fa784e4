/*
 * Holds fixed application-wide values: an identifier Guid that is the same on every read, and a
 * beta flag set to false.
 */
using System;
using SmartAssembly.StringsEncoding;

namespace MelneZo.QuickCPU
{
    static internal class ApplicationGlobals
    {
        public static Guid ApplicationID
        {
            get { return new Guid("124AF94D-1ACD-4D6A-89DE-7A451D3BE40E"); }
        }

		internal static bool IsBetaVersion { get; } = false;
	}
}
