using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace PELRENIX.STB.Utilities
{

	/// <summary>
	/// Class holding code to get information from the Registry specific to
	/// Prepar3d v5.
	/// </summary>
	public class P3dV5StbRegistry : StbFamilyRegistry
	{
		/// <summary>
		/// Registry subkey for this simulator version; keep it distinct from the other version
		/// classes.
		/// </summary>
		private const string STB_P3DV5_KEY = @"Software\PelroRo\STB\P3DV5\V50";

		protected override string GetSimAndAppSpecificSubKey()
		{
			return STB_P3DV5_KEY;
		}

		public override String ToString()
		{
			return "P3dV5StbRegistry";
		}
	}
}
