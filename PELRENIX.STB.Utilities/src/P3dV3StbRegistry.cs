using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace PELRENIX.STB.Utilities
{

	/// <summary>
	/// Class holding code to get information from the Registry specific to
	/// P3D V3.
	/// </summary>
	public class P3dV3StbRegistry : StbFamilyRegistry
	{
		/// <summary>
		/// Registry subkey for this simulator version; each version class has its own subkey.
		/// </summary>
		private const string STB_P3DV3_KEY = @"Software\PelroRo\STB\P3DV3\V34";

		protected override string GetSimAndAppSpecificSubKey()
		{
			return STB_P3DV3_KEY;
		}

		public override String ToString()
		{
			return "P3dV3StbRegistry";
		}
	}
}
