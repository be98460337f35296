// Stand-in for the licence check: no verification of a licence key can be had, so every key is
// refused and the program always runs unregistered (licOk = 0) with its unregistered limits.
using Microsoft.VisualBasic.CompilerServices;

namespace ポップアップクライアント
{
	[StandardModule]
	internal sealed class basLicense
	{
		public static basLicense.LICENSE_TYPE wLICENSE;

		public struct LICENSE_TYPE
		{
			/// <summary>0 = unregistered.</summary>
			public int licOk;

			/// <summary>32 characters, stored without hyphens.</summary>
			public string licKey;
		}

		/// <summary>Loads the licence state at start: unregistered, as no key can be verified.</summary>
		public static void License_Read()
		{
			basLicense.wLICENSE.licKey = "";
			basLicense.wLICENSE.licOk = 0;
		}

		/// <summary>Checks a key entered in frmRegist: always refused.</summary>
		public static bool License_Check(string key)
		{
			return false;
		}
	}
}
