/*
 * Builds a text key for a ship loadout by mapping each module name through a shared JSON table and
 * concatenating the results, then uses that key for equality and hashing. lookUP must hold a
 * "Mapping" object before ToString, Equals or GetHashCode runs, since LookUpValue indexes it
 * directly.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;

namespace ClientBackBone.EDDN
{
    public class Ship
    {
        public string ShipName;
        public string ShipType;
        public string Hull;
        public string PowerGen;
        public string Thrusters;
        public string FrameShift;
        public string LifeSupport;
        public string PowerDistributer;
        public string Sensors;
        public string FuelTank;

        public List<string> HardPoints = new List<string>();
        public List<string> Utilities = new List<string>();
        public List<string> Internals = new List<string>();

        /// <summary>
        /// Shared by every Ship; only its "Mapping" entry is read.
        /// </summary>
        internal static JObject lookUP;

        public int ShipIndex;
        public int Cost;
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(LookUpValue(ShipType));
            // Only the ship type is followed by a slash; the remaining codes are joined directly,
            // so this order fixes the key's layout.
            sb.Append("/"); sb.Append(LookUpValue(Hull)); 
            sb.Append(LookUpValue(PowerGen));
            sb.Append(LookUpValue(Thrusters));
            sb.Append(LookUpValue(FrameShift));
            sb.Append(LookUpValue(LifeSupport));
            sb.Append(LookUpValue(PowerDistributer));
            sb.Append(LookUpValue(Sensors));
            sb.Append(LookUpValue(FuelTank));

            foreach (var module in HardPoints)
            {
                sb.Append(LookUpValue(module));
            }

            foreach (var module in Utilities)
            {
                sb.Append(LookUpValue(module));
            }

            foreach (var module in Internals)
            {
                sb.Append(LookUpValue(module));
            }


            sb.Append(@"?bn="); sb.Append(ShipName);
            return sb.ToString();
        }

        private string LookUpValue(string name)
        {
            // A null or unmapped name becomes "-", so an empty slot still takes a position, e.g.
            // Sensors null adds "-".
            if (name == null || lookUP["Mapping"][name] == null)
                return "-";

            return lookUP["Mapping"][name].Value<string>();
        }

        public override bool Equals(object obj)
        {
            bool value = false;

            if (obj is Ship)
            {
                // Cost and ShipIndex are not in the key, so ships differing only there compare
                // equal.
                value = string.Compare(obj.ToString(), this.ToString(), false, System.Globalization.CultureInfo.InvariantCulture) == 0;
            }

            return value;
        }

        public override int GetHashCode()
        {
            // Hashes the same string Equals compares, keeping the two consistent.
            return (this.ToString()).GetHashCode();
        }

     }
}
