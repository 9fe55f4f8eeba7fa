/*
 * Holds the results of an HSCC connection check: connection data, bar data, proof values, a design
 * value VRd and U-stirrup dimensions. IsFailed combines the proof verdict with the bar
 * availability flags in HSCC. Zuggurtbezeichnung and Druckgurtbezeichnung format labels for the
 * tension and compression bars according to HSCB.Type. GetObjectData and the serialization
 * constructor share one set of keys. GetXMLValues and SetXMLValues read and write a ResultsHSCC
 * element, and Equals compares that element's text.
 */
using System;
using System.Text;
using System.Xml;
using EVNODOR.Contracts;
using System.Linq;
using System.Runtime.Serialization;
using HDFrame;

namespace EVNODOR.Project
{
    [Serializable]
    class ResultsHSCC : ResultsBase, IResultsHSCC
    {
        #region Variables

        private IHSCC_Data hsccData;
        private IHSCB_Data hscbData;
        private IMuffen_Data muffenData;
        private ICalculatedParameter CALPAR;
        private IProofOfHSCBValues HSCBPFVAL;
        private IUStirrupDimension USD;

        #endregion

        #region Constructor

        public ResultsHSCC()
        {
            CALPAR = new CalculatedParameter();
            HSCC = new CHSCC_Data();
            HSCB = new CHSCB_Data();
            HSCBPFVAL = new ProofOfHSCBValues();
            USD = new UStirrupDimension();
        }

        /// <summary>
        /// The keys HSCCData, HSCBData and HSCBPFVAL differ from the property names but must match
        /// those written by GetObjectData.
        /// </summary>
        protected ResultsHSCC(SerializationInfo info, StreamingContext context) //HSCC Results
        {
            VCALPAR = (CalculatedParameter)info.GetValue("VCALPAR", typeof(CalculatedParameter));
            HSCC = (CHSCC_Data)info.GetValue("HSCCData", typeof(CHSCC_Data));
            HSCB = (CHSCB_Data)info.GetValue("HSCBData", typeof(CHSCB_Data));
            VHSCBPFVAL = (ProofOfHSCBValues)info.GetValue("HSCBPFVAL", typeof(ProofOfHSCBValues));
            // VRd is read back as written by GetObjectData.
            VRd = info.GetDouble("VRd");
            VUSD = (UStirrupDimension)info.GetValue("VUSD", typeof(UStirrupDimension));
        }

        #endregion

        public override string SolutionName
        {
            get { return HSCC == null ? "" : HSCC.Name; }
        }


        #region Interface Members

        public ICalculatedParameter VCALPAR
        {
            get { return CALPAR; }
            set { CALPAR = value; }
        }

        public IProofOfHSCBValues VHSCBPFVAL
        {
            get { return HSCBPFVAL; }
            set { HSCBPFVAL = value; }
        }


        #endregion

        #region IResultsHSCC Members

        public override bool IsFailed
        {
            get
            {

                // && binds tighter than ||, so the result fails when the proof fails or when none
                // of the four bar types SH, SD, S and SB is available.
                return VHSCBPFVAL.IsFailed || !HSCC.BarSH && !HSCC.BarSD && !HSCC.BarS && !HSCC.BarSB;

            }
        }

        public override bool IsInputValid
        {
            // Uses the same rule as Results.IsInputValid, but without casting to
            // ValidationMessage.
            get { return MessageList.All(message => message.Type != EValidationMessageType.Error || message.ID == EValidationMessageID.VARIANTE); }
        }

        public IHSCC_Data HSCC
        {
            get { return hsccData; }
            set { hsccData = value; }
        }

        public IHSCB_Data HSCB
        {
            get { return hscbData; }
            set { hscbData = value; }
        }

        public IMuffen_Data MuffenData
        {
            get { return muffenData; }
            set { muffenData = value; }
        }

        public IUStirrupDimension VUSD
        {
            get { return USD; }
            set { USD = value; }
        }

        /// <summary>
        /// Returns "" when the bar type's flag is off. For type SD the check uses HSCB.Nachweis
        /// instead of a bar flag.
        /// </summary>
        public string Zuggurtbezeichnung
        {
            get
            {
                if (HSCB == null) return "";

                var n = string.Format("{0}", HSCC.AnzahlSchraubenZug);
                // These three connection names double the bolt count. For example, 4 bolts become
                // "4x2".
                if (HSCC.Name == "HSCC 25-1-2" || HSCC.Name == "HSCC 25-1-3" || HSCC.Name == "HSCC 25-2-3")
                {
                    n = string.Format("{0}x2", HSCC.AnzahlSchraubenZug);
                }

                switch (HSCB.Type)
                {
                    case EHSCBType.SH:
                        // With n "4", diameter 16 and length 480, type S would give "4  EVNODOR-B
                        // S - 16 - 480". Each label has two spaces after the count.
                        return HSCC.BarSH ? String.Format("{0}  EVNODOR-B SH - {1:#} - {2:#}", n, HSCC.Stabdurchmesser, VHSCBPFVAL.TatStablaengeSH) : "";
                    case EHSCBType.S:
                        return HSCC.BarS ? String.Format("{0}  EVNODOR-B S - {1:#} - {2:#}", n, HSCC.Stabdurchmesser, VHSCBPFVAL.TatStablaengeS) : "";
                    case EHSCBType.SB:
                        return HSCC.BarSB ? String.Format("{0}  EVNODOR-B SB - {1:#} - {2:#} - {3:#} - {4:#} - 90", n, HSCC.Stabdurchmesser, VHSCBPFVAL.TatStablaengeSBX, VHSCBPFVAL.TatStablaengeSBY, VHSCBPFVAL.Biegrollendurchmesser) : "";
                    case EHSCBType.SD:
                        return HSCB.Nachweis ? String.Format("{0}  EVNODOR-B SD - {1:#} - {2:#}", n, HSCC.Stabdurchmesser, VHSCBPFVAL.TatStablaenge) : "";

                }
                return "";
            }
        }

        public string Druckgurtbezeichnung
        {
            get
            {
                if (HSCB == null) return "";
                // Uses the compression chord count from HSCC. The SB branch below uses the count
                // and diameter from HSCB instead.
                var n = string.Format("{0}", HSCC.AnzahlDruckgurt);

                switch (HSCB.Type)
                {
                    case EHSCBType.SH:
                        return HSCC.BarSH ? String.Format("{0}  EVNODOR-B SH - {1:#} - {2:#}", n, HSCC.Stabdurchmesser, VHSCBPFVAL.TatStablaengeSH) : "";
                    case EHSCBType.S:
                        return HSCC.BarS ? String.Format("{0}  EVNODOR-B S - {1:#} - {2:#}", n, HSCC.Stabdurchmesser, VHSCBPFVAL.TatStablaengeS) : "";
                    case EHSCBType.SB:
                        // A column head connection forces the SB label even when BarSB is false.
                        // Otherwise a non-SB case falls back to an SH-style label without checking
                        // BarSH.
                        if (VCALPAR.IsColumnHeadConnection || HSCC.BarSB)
                        {
                            // The X length is reduced by one bar diameter. For example, 600 with a
                            // diameter of 20 prints 580.
                            double T_SX = VHSCBPFVAL.TatStablaengeSBX - HSCC.Stabdurchmesser;
                            double T_SY = VHSCBPFVAL.TatStablaengeSBY;
                            return String.Format("{0}  EVNODOR-B SB - {1:#} - {2:#} - {3:#} - {4:#} - 90", HSCB.AnzahlDruckgurt, HSCB.Durchmesser, T_SX, T_SY, VHSCBPFVAL.Biegrollendurchmesser);
                        }
                        // Normal Calculation
                        else return string.Format("{0}  EVNODOR-B SH - {1:#} - {2:#}", n, HSCC.Stabdurchmesser, VHSCBPFVAL.TatStablaengeSH);

                    case EHSCBType.SD:
                        return HSCB.Nachweis ? String.Format("{0}  EVNODOR-B SD - {1:#} - {2:#}", n, HSCC.Stabdurchmesser, VHSCBPFVAL.TatStablaenge) : "";
                }
                return "";
            }
        }

        public double VRd { get; set; }

        /// <summary>
        /// Unlike Results.Clear, this removes every message. HSCC and HSCB get new instances
        /// instead of being cleared in place.
        /// </summary>
        public override void Clear()
        {
            VCALPAR?.Clear();
            VHSCBPFVAL?.Clear();
            HSCC = new CHSCC_Data();
            HSCB = new CHSCB_Data();

            for (int i = messageList.Count - 1; i >= 0; i--)
            {
                var item = messageList[i];
                messageList.Remove(item);
            }
            VRd = 0;
            firePropertyChanged("Cleared", null, this);
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.SetType(GetType());
            info.AddValue("VCALPAR", VCALPAR);
            info.AddValue("HSCCData", HSCC);
            info.AddValue("HSCBData", HSCB);
            info.AddValue("HSCBPFVAL", VHSCBPFVAL);
            info.AddValue("VRd", VRd);
            info.AddValue("VUSD", VUSD);

        }

        public override string GetXMLValues()
        {
            var xmlstring = new StringBuilder();
            xmlstring.Append("<ResultsHSCC>");
            // The proof, bar and connection data are written only when a bar diameter is set. VRd
            // and VUSD are always written, so results without a diameter compare equal when these
            // two match.
            if (hscbData.Durchmesser > 0)
            {
                xmlstring.Append(VHSCBPFVAL.GetXMLValues());
                xmlstring.Append(hscbData.GetXMLValues());
                xmlstring.Append(hsccData.GetXMLValues());
            }
            // Written with two decimals in the current culture. For example, 123.456 becomes
            // "123.46".
            xmlstring.Append(XML.ValueString("VRd", VRd.ToString("0.00")));
            xmlstring.Append(VUSD.GetXMLValues());
            xmlstring.Append("</ResultsHSCC>");
            return xmlstring.ToString();
        }

        public override void SetXMLValues(XmlNode xmlNode)
        {
            // Returns without changes when no node or no ResultsHSCC child exists. Otherwise each
            // part reads its values from that child.
            if (xmlNode == null) return;
            xmlNode = xmlNode.SelectSingleNode("ResultsHSCC");
            if (xmlNode == null) return;
            hscbData.SetXMLValues(xmlNode);
            VHSCBPFVAL.SetXMLValues(xmlNode);
            hsccData.SetXMLValues(xmlNode);
            // 0.0 is passed as the fallback when VRd has no usable value.
            VRd = HDFrame.XML.GetAttributes(xmlNode.SelectSingleNode("VRd"), "value", 0.0);
            VUSD.SetXMLValues(xmlNode);
        }

        public bool Equals(IResultsHSCC obj)
        {
            if (obj == null) return false;
            return string.Equals(GetXMLValues(), obj.GetXMLValues());
        }

        #endregion

    }
}
