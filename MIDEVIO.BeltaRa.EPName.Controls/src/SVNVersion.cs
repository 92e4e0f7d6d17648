/*
 * Build identity constants; as const fields their values are copied into each place they are used
 * at compile time.
 */
namespace MIDEVIO.BeltaRa.EPName.Controls
{
	sealed class SVNVersion
	{
		public const string ProductName	= "CorelDRAW检档精灵";
		public const string ProductCode	= "CDR_STD_External";
		public const string Version		= "1.1.0.5";
		public const string VersionName	= "1.1.0.5";
		public const string Build		= "0";
	}
}
