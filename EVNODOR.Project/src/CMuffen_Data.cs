/*
 * Holds the stored data for one coupler sleeve and derives resistance values from its
 * cross-section. Lamda and Zs come from fixed tables chosen by Name, and Area comes from
 * Schluesselweite and Durchmesser. Nij_pl_Rd, Mij_pl_Rd, Vij_pl_Rd and VorhMoment_M are computed
 * from those on each read, so setting Name, Durchmesser and Schluesselweite is enough for all
 * derived values. XML export and import throw NotSupportedException.
 */
using HDFrame;
using System;

namespace EVNODOR.Project
{
    [Serializable]
    public class CMuffen_Data : NotifyPropertyChanged, EVNODOR.Contracts.IMuffen_Data
    {
        private int myId;
        private float myDurchmesser;
        private float mySchluesselweite;
        private float myLaenge;

        private double myMaxZugkraft_N;
        private double myMaxMoment_M;
        private double myMaxQuerkraft_V;
        private double myMaxQuerkraftWiderstand_V;
        private double myZugMaxQuerkraftWiderstand_V;
        private double myVorhQuerkraft_V;
        private double myVorhZugkraft_N;
        private double myNachweis;
        private bool myNachweisB;
        private string myName = "";

        public CMuffen_Data()
        {
        }
        /// <summary>
        /// Copies every stored value, including Id. Derived properties need no copy because they
        /// are recomputed from Name, Durchmesser and Schluesselweite.
        /// </summary>
        public CMuffen_Data(EVNODOR.Contracts.IMuffen_Data data)
        {
            this.Id = data.Id;
            this.Durchmesser = data.Durchmesser;
            this.Schluesselweite = data.Schluesselweite;
            this.Laenge = data.Laenge;
            this.Name = data.Name;
            this.VorhZugkraft_N = data.VorhZugkraft_N;
            this.VorhQuerkraft_V = data.VorhQuerkraft_V;
            this.MaxZugkraft_N = data.MaxZugkraft_N;
            this.MaxQuerkraft_V = data.MaxQuerkraft_V;
            this.Nachweis = data.Nachweis;
            this.NachweisB = data.NachweisB;
            this.MaxMoment_M = data.MaxMoment_M;
            this.MaxQuerkraftWiderstand_V = data.MaxQuerkraftWiderstand_V;
            this.ZugMaxQuerkraftWiderstand_V = data.ZugMaxQuerkraftWiderstand_V;
        }

        public int Id { get => myId; set => myId = value; }
        public float Durchmesser { get => myDurchmesser; set => myDurchmesser = value; } //H25 aus Bewehrung
        public float Schluesselweite { get => mySchluesselweite; set => mySchluesselweite = value; }
        public float Laenge { get => myLaenge; set => myLaenge = value; }
        public string Name { get => myName; set => myName = value; }

        /// <summary>
        /// Returns a table value only for the exact names D12 to D25. Any other name, including a
        /// different case or spacing, gives 0, which makes Vij_pl_Rd 0 and VorhMoment_M NaN.
        /// </summary>
        public double Lamda
        {
            get
            {
                switch (this.Name)
                {
                    case "D12":
                        return 43.2;
                    case "D14":
                        return 38.75;
                    case "D16":
                        return 36.59;
                    case "D20":
                        return 30.95;
                    case "D25":
                        return 24.43;
                    default:
                        return 0;
                }
            }
        }
        /// <summary>
        /// Uses the same name table as Lamda. An unknown name gives 0, and with it a Mij_pl_Rd of
        /// 0.
        /// </summary>
        public double Zs
        {
            get
            {
                switch (this.Name)
                {
                    case "D12":
                        return 5.173;
                    case "D14":
                        return 6.004;
                    case "D16":
                        return 6.644;
                    case "D20":
                        return 8.305;
                    case "D25":
                        return 11.307;
                    default:
                        return 0;
                }
            }
        }
        public double Rp02 => 500;
        public double GammaM2 => 1.25;
        /// <summary>
        /// Computes the hexagon area from the across-flats width minus the circular bore, with a
        /// Durchmesser of 25 replaced by 27 for the bore. Example: Schluesselweite 36 and
        /// Durchmesser 20 give 0.866 × 1296 − 0.785 × 400 ≈ 1122.4 − 314.2 = 808.2.
        /// </summary>
        public double Area
        {
            get
            {
                double d = this.Durchmesser == 25 ? 27 : this.Durchmesser;
                return
                    Math.Sqrt(3) / 2 * Math.Pow(this.Schluesselweite, 2) - //a.u.
                    Math.PI / 4 * Math.Pow(d, 2); //e.u.
            }
        }
        /// <summary>
        /// Multiplies Area by Rp02, divides by GammaM2 and scales down by 1000. The 808.2 example
        /// gives 808.2 × 500 / 1.25 / 1000 ≈ 323.3.
        /// </summary>
        public double Nij_pl_Rd => this.Area * this.Rp02 / this.GammaM2 / 1000;
        /// <summary>
        /// Adds Zs as a factor and a second division by 1000, and the guard returns 0 when the name
        /// has no Zs entry. For D20 with the 808.2 area: 323280 × 8.305 / 1000000 ≈ 2.685.
        /// </summary>
        public double Mij_pl_Rd => this.Zs != 0 ? this.Area * this.Rp02 * this.Zs / this.GammaM2 / 1000 / 1000 : 0;
        /// <summary>
        /// Divides by e^(−π/4)·sin(π/4) ≈ 0.4559 × 0.7071 ≈ 0.3224. VorhMoment_M uses the same
        /// factor the other way round. D20 example: 2.685 × 30.95 / 0.3224 ≈ 257.8.
        /// </summary>
        public double Vij_pl_Rd => this.Mij_pl_Rd * this.Lamda / (Math.Pow(Math.E, -Math.PI / 4) * Math.Sin(Math.PI / 4));
        /// <summary>
        /// Multiplies the applied shear by that same factor and divides by Lamda. It returns NaN
        /// instead of an infinite result when the name has no Lamda entry. Example: a
        /// VorhQuerkraft_V of 10 with D20 gives 10 / 30.95 × 0.3224 ≈ 0.104.
        /// </summary>
        public double VorhMoment_M => this.Lamda != 0 ? this.VorhQuerkraft_V * Math.Pow(this.Lamda, -1) *
                    Math.Pow(Math.E, -Math.PI / 4) *
                    Math.Sin(Math.PI / 4) : double.NaN;


        public double MaxZugkraft_N { get => myMaxZugkraft_N; set => myMaxZugkraft_N = value; }
        public double MaxMoment_M { get => myMaxMoment_M; set => myMaxMoment_M = value; }
        public double MaxQuerkraft_V { get => myMaxQuerkraft_V; set => myMaxQuerkraft_V = value; }
        public double MaxQuerkraftWiderstand_V { get => myMaxQuerkraftWiderstand_V; set => myMaxQuerkraftWiderstand_V = value; }
        public double ZugMaxQuerkraftWiderstand_V { get => myZugMaxQuerkraftWiderstand_V; set => myZugMaxQuerkraftWiderstand_V = value; }
        public double VorhQuerkraft_V { get => myVorhQuerkraft_V; set => myVorhQuerkraft_V = value; }
        public double VorhZugkraft_N { get => myVorhZugkraft_N; set => myVorhZugkraft_N = value; }
        public bool NachweisB { get => myNachweisB; set => myNachweisB = value; }
        public double Nachweis { get => myNachweis; set => myNachweis = value; }

        /// <summary>
        /// Always throws NotSupportedException. SetXMLValues below does the same, so sleeves have
        /// no XML persistence.
        /// </summary>
        public string GetXMLValues()
        {
            throw new NotSupportedException();
        }

        public void SetXMLValues(System.Xml.XmlNode xmlNode)
        {
            throw new NotSupportedException();
        }
    }
}
