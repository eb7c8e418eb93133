using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace PELRENIX.STB.Utilities
{

	/// <summary>
	/// Class holding code to get information from the Registry specific to
	/// P3D V2
	/// </summary>
	public class P3dV2StbRegistry : StbFamilyRegistry
	{
		/// <summary>
		/// Registry subkey for this simulator version, returned to the StbFamilyRegistry base by
		/// GetSimAndAppSpecificSubKey.
		/// </summary>
		private const string STB_P3DV2_KEY = @"Software\PelroRo\STB\P3DV2\V33";

		protected override string GetSimAndAppSpecificSubKey()
		{
			return STB_P3DV2_KEY;
		}

		public override String ToString()
		{
			return "P3dV2StbRegistry";
		}
	}
}
