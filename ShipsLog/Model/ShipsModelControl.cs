using System;
using System.Collections.Generic;
using System.IO;
using ClientBackBone.EDDN;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
namespace ShipsLog.Model {
	public class ShipsModelControl {
		public enum MenuModes { Status, Navigation, Commodities, Recommendation, Exit }

		private int menueMode;

		/// <summary>
		/// Raised each time MenueMode is set, even to the value it holds.
		/// </summary>
		public event Action Changed;

		/// <summary>
		/// Raised after Update has loaded the profile.
		/// </summary>
		public event Action Updated;

		public List<Ship> Ships = new List<Ship>();

		public int MenueMode {
			get { return menueMode; }
			set {
				menueMode = value;
				Changed?.Invoke();
			}
		}

		/// <summary>
		/// Loads the Mapping that ship codes are made with, then the commander's ships.
		/// </summary>
		public void Update() {
			Ship.lookUP = JObject.Parse(File.ReadAllText("./Mapping.json"));
			Ships = JsonConvert.DeserializeObject<List<Ship>>(File.ReadAllText("./Profile.json"));
			Updated?.Invoke();
		}

		public void Eject() {
			Ships.Clear();
		}
	}
}
