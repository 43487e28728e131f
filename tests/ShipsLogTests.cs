using System;
using System.IO;
using System.Threading.Tasks;
using ShipsLog.Model;
using Xunit;
namespace ShipsLog.Tests {
	public class ShipsLogTests {
		const string Courier = "courier/abcdefghiijkl?bn=Rusty Bucket";
		const string Freighter = "freighter/mnc-efghokk-?bn=Long Haul";

		public ShipsLogTests() {
			// The program opens Grammar.xml, Mapping.json and Profile.json from the working folder.
			Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
		}

		[Fact]
		public void ShipCodesAreMadeFromTheMapping() {
			var model = new ShipsModelControl();
			model.Update();
			Assert.Equal(Courier, model.Ships[0].ToString());
			Assert.Equal(Freighter, model.Ships[1].ToString());
			// A slot left empty in the profile is unmapped too.
			model.Ships[0].FuelTank = null;
			Assert.Equal("courier/abcdefg-iijkl?bn=Rusty Bucket", model.Ships[0].ToString());
		}

		[Fact]
		public void ShipsAreEqualWhenTheirCodesAre() {
			var model = new ShipsModelControl();
			model.Update();
			var ship = model.Ships[1];
			model.Update();
			var same = model.Ships[1];
			// Another unmapped module gives the same "-", so the code stays the same.
			same.FrameShift = "fsd_4a";
			Assert.True(ship.Equals(same));
			Assert.Equal(ship.GetHashCode(), same.GetHashCode());
			same.ShipName = "Short Haul";
			Assert.False(ship.Equals(same));
			same.ShipName = ship.ShipName;
			same.Internals[2] = "scanner_1e";
			Assert.False(ship.Equals(same));
		}

		[Fact]
		public void TypedPhrasesDriveTheProgram() {
			// Without its grammar the voice cannot listen, so it must not start as if it could.
			Directory.SetCurrentDirectory(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName);
			Assert.Throws<FileNotFoundException>(() => new Verball.Verbliser(new ShipsModelControl()));
			Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
			var stdin = Console.In;
			var stdout = Console.Out;
			var output = new StringWriter();
			Console.SetIn(new StringReader("update\nstatus\nlanding gear\nwarp speed\n\nnavigation\neject\nstatus\nexit\n"));
			Console.SetOut(output);
			try {
				var main = Task.Run(() => typeof(ShipsModelControl).Assembly.EntryPoint.Invoke(null, null));
				Assert.True(main.Wait(TimeSpan.FromSeconds(30)), "Main did not return");
			} finally {
				Console.SetIn(stdin);
				Console.SetOut(stdout);
			}
			var expected = new[] { "Profile Updated", "[Status]", Courier, Freighter, "key L held 100 ms", "[Navigation]", "whoops", "[Status]", "[Exit]", "" };
			Assert.Equal(string.Join(Environment.NewLine, expected), output.ToString());
		}
	}
}
