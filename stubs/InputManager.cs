// Stand-in for the InputManager keyboard library, which no registry serves: instead of pressing a
// key in the game, a key press is written as one line to standard output.
using System;
using System.Windows.Forms;
namespace InputManager {
	public static class Keyboard {
		public static void KeyPress(Keys key, int holdTime) {
			Console.WriteLine("key " + key + " held " + holdTime + " ms");
		}
	}
}
