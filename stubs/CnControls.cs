// Stand-in for the CnControls on-screen controls package: a button is held while the host holds it.
using System.Collections.Generic;

namespace CnControls {
	public static class CnInputManager {
		public static readonly HashSet<string> heldButtons = new HashSet<string>();

		public static bool GetButton(string buttonName) => heldButtons.Contains(buttonName);
	}
}
