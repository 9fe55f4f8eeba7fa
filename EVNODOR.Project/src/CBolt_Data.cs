/*
 * Holds the input, computed and limit values of one bolt as plain get/set properties with no logic
 * of their own. Values are set one at a time or copied from another IBolt_Data through the second
 * constructor. XML export and import through GetXMLValues and SetXMLValues are not supported and
 * throw.
 */
using HDFrame;
using EVNODOR.Contracts;
using System;

namespace EVNODOR.Project
{
    [Serializable]
    public class CBolt_Data : NotifyPropertyChanged, EVNODOR.Contracts.IBolt_Data
    {
        private int myId;
        private string myType = "";
        /// <summary>
        /// A new instance starts with strength class "8.8". Every other text field starts empty,
        /// every number at zero and NachweisB at false.
        /// </summary>
        private string myFestigkeitsklasse = "8.8";
        private string myName = "";
        private string myFinish = "";
        private float myZugfestigkeit_fub;
        private float myAlpha_v;
        private float mySpannungsQuerschnitt_Asp;
        private double myVorhZugkraft_N;
        private double myVorhQuerkraft_V;
        private float myMaxZugkraft_N;
        private float myMaxQuerkraft_V;
        private double myNachweis;
        private bool myNachweisB;
        private double myGrenzZugkraft;
        private double myGrenzAbscherkraft;
        private double myBetaP;

        public CBolt_Data()
        {

        }
        /// <summary>
        /// Copies field by field from any IBolt_Data implementation. Id and Type are not part of
        /// the copy, so the new instance keeps Id 0 and an empty Type. Passing null throws
        /// NullReferenceException on the first read.
        /// </summary>
        public CBolt_Data(EVNODOR.Contracts.IBolt_Data data)
        {
            this.Festigkeitsklasse = data.Festigkeitsklasse;
            this.Name = data.Name;
            this.Zugfestigkeit_fub = data.Zugfestigkeit_fub;
            this.Alpha_v = data.Alpha_v;
            this.SpannungsQuerschnitt_Asp = data.SpannungsQuerschnitt_Asp;
            this.VorhZugkraft_N = data.VorhZugkraft_N;
            this.VorhQuerkraft_V = data.VorhQuerkraft_V;
            this.MaxZugkraft_N = data.MaxZugkraft_N;
            this.MaxQuerkraft_V = data.MaxQuerkraft_V;
            this.Nachweis = data.Nachweis;
            this.NachweisB = data.NachweisB;
            this.Finish = data.Finish;
            this.Grenzzugkraft = data.Grenzzugkraft;
            this.GrenzAbscherkraft = data.GrenzAbscherkraft;
            this.BetaP = data.BetaP;
        }

        /// <summary>
        /// Id and Type are set only through their own setters, never by the copy constructor.
        /// </summary>
        public int Id { get => myId; set => myId = value; }
        public string Type { get => myType; set => myType = value; }
        public string Festigkeitsklasse { get => myFestigkeitsklasse; set => myFestigkeitsklasse = value; }
        public string Finish { get => myFinish; set => myFinish = value; }
        public string Name { get => myName; set => myName = value; }
        public float Zugfestigkeit_fub { get => myZugfestigkeit_fub; set => myZugfestigkeit_fub = value; }
        public float Alpha_v { get => myAlpha_v; set => myAlpha_v = value; }
        public float SpannungsQuerschnitt_Asp { get => mySpannungsQuerschnitt_Asp; set => mySpannungsQuerschnitt_Asp = value; }
        public double VorhZugkraft_N { get => myVorhZugkraft_N; set => myVorhZugkraft_N = value; }
        public double VorhQuerkraft_V { get => myVorhQuerkraft_V; set => myVorhQuerkraft_V = value; }
        public float MaxZugkraft_N { get => myMaxZugkraft_N; set => myMaxZugkraft_N = value; }
        public float MaxQuerkraft_V { get => myMaxQuerkraft_V; set => myMaxQuerkraft_V = value; }
        public double Nachweis { get => myNachweis; set => myNachweis = value; }
        public bool NachweisB { get => myNachweisB; set => myNachweisB = value; }
        public double Grenzzugkraft { get => myGrenzZugkraft; set => myGrenzZugkraft = value; }
        public double GrenzAbscherkraft { get => myGrenzAbscherkraft; set => myGrenzAbscherkraft = value; }
        public double BetaP { get => myBetaP; set => myBetaP = value; }

        /// <summary>
        /// Always throws NotSupportedException, so a bolt cannot be written through the XML path
        /// that CHSCB_Data provides. Callers must not rely on this method for persistence.
        /// </summary>
        public string GetXMLValues()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Always throws NotSupportedException, in the same way as GetXMLValues, whatever node is
        /// passed.
        /// </summary>
        public void SetXMLValues(System.Xml.XmlNode xmlNode)
        {
            throw new NotSupportedException();
        }
    }
}
