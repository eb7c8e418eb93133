using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace PELRENIX.STB.Utilities
{

	/// <summary>
	/// Class holding code to get information from the Registry specific to
	/// Prepar3d v4.
	/// </summary>
	public class P3dV4StbRegistry : StbFamilyRegistry
	{
		/// <summary>
		/// Registry subkey for this simulator version, returned to the StbFamilyRegistry base as
		/// the app-specific location.
		/// </summary>
		private const string STB_P3DV4_KEY = @"Software\PelroRo\STB\P3DV4\V40";

		protected override string GetSimAndAppSpecificSubKey()
		{
			return STB_P3DV4_KEY;
		}

		public override String ToString()
		{
			return "P3dV4StbRegistry";
		}
	}
}
