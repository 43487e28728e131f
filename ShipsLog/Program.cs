using System;
using System.Threading;
using ShipsLog.Model;
using Verball;
namespace ShipsLog {
	static class Program {
		static void Main() {
			var model = new ShipsModelControl();
			var exit = new ManualResetEvent(false);
			// Shows the menu each time it is set; the Exit menu ends the program.
			model.Changed += () => {
				var mode = (ShipsModelControl.MenuModes)model.MenueMode;
				Console.WriteLine("[" + mode + "]");
				if (mode == ShipsModelControl.MenuModes.Status)
					foreach (var ship in model.Ships)
						Console.WriteLine(ship);
				if (mode == ShipsModelControl.MenuModes.Exit)
					exit.Set();
			};
			// The Verbliser listens from its constructor on: the lock holds an early "update" until
			// it is set.
			Verbliser verbliser = null;
			model.Updated += () => { lock (model) verbliser.UpdateSucessfull(); };
			lock (model)
				verbliser = new Verbliser(model);
			using (verbliser)
				exit.WaitOne();
		}
	}
}
