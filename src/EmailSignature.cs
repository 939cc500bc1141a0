namespace DrariVan.Lic
{
	/// <summary>
	/// Container for the signature tool.
	/// </summary>
	public class EmailSignature
	{
		/// <summary>
		/// As consts these are compiled into callers, so changing one requires rebuilding them.
		/// </summary>
		public const string Prefix = "EQvmIXrXUBSRARNOvrl";
		public const string DotNetPrefix = "EUmoIfbcLpLd0OmT3cYU3N0o3cbf1VINCOLP1mE";
		public const string VisiQuestPrefix = "EJ74S0n195BlBUOA9qWqvyTIoUuYuPy";
	}
}
