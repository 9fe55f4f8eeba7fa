/*
 * Collects every result of one tension-chord calculation in one object: the HSCB, bolt and Muffen
 * data, the proof values, the calculated parameters, and the DSTV and USD dimensions, all created
 * empty by the public constructor. Labels for the tension and compression chords are built on
 * demand from the HSCB data and the proof values. IsFailed combines the three Nachweis flags with
 * the proof values' own result. Binary serialization goes through GetObjectData and the protected
 * constructor with matching keys. The XML round trip covers only the HSCB data, the proof values
 * and USD, and Equals compares those XML strings.
 */
using HDFrame.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

using EVNODOR.Contracts;
using HDFrame.Measurement;
using System.Xml;
using HDFrame.Common;

namespace EVNODOR.Project
{
    [Serializable]
    class ResultsHSCB : ResultsBase, IResultsHSCB
    {
        /// <summary>
        /// These are the backing fields for the public properties. Only the HSCB and VProofValues
        /// setters raise a property-changed event; the others assign silently.
        /// </summary>
        private IHSCB_Data hscbData;
        private IMuffen_Data muffenData;
        private IBolt_Data boltData;
        private IProofOfHSCBValues proofValues;
        private ICalculatedParameter CALPAR;
        private IDSTVDimension dstv;
        private IUStirrupDimension USD;

        public ResultsHSCB() : base()
        {
            // The constructor assigns HSCB through its property, so a change event already fires
            // during construction; the other members are set through their fields.
            this.CALPAR = new CalculatedParameter();
            this.proofValues = new ProofOfHSCBValues();
            this.HSCB = new CHSCB_Data();
            this.boltData = new CBolt_Data();
            this.muffenData = new CMuffen_Data();

            this.dstv = new DSTVDimension();
            this.USD = new UStirrupDimension();
        }
        /// <summary>
        /// This is the deserialization counterpart of GetObjectData. Its keys must match the names
        /// written there, and each stored object must be of the concrete class named in its cast.
        /// It calls base() rather than reading base-class state, and assigning HSCB and
        /// VProofValues through their properties raises change events while the object is being
        /// rebuilt.
        /// </summary>
        protected ResultsHSCB(SerializationInfo info, StreamingContext context) : base()
        {
            HSCB = (CHSCB_Data)info.GetValue("HSCB", typeof(CHSCB_Data));
            VCALPAR = (CalculatedParameter)info.GetValue("VCALPAR", typeof(CalculatedParameter));
            VProofValues = (ProofOfHSCBValues)info.GetValue("VProofValues", typeof(ProofOfHSCBValues));
            BoltData = (CBolt_Data)info.GetValue("BoltData", typeof(CBolt_Data));
            MuffenData = (CMuffen_Data)info.GetValue("MuffenData", typeof(CMuffen_Data));
            DSTV = (DSTVDimension)info.GetValue("DSTV", typeof(DSTVDimension));
            VUSD = (UStirrupDimension)info.GetValue("VUSD", typeof(UStirrupDimension));
        }

        public override string SolutionName
        {
            // With no HSCB data the name is empty; otherwise it is the tension-chord label.
            get { return HSCB == null ? "" : Zuggurtbezeichnung; }
        }
        public ICalculatedParameter VCALPAR
        {
            get { return CALPAR; }
            set { CALPAR = value; }
        }

        public override bool IsFailed
        {
            get
            {
                // Fails when any of HSCB.Nachweis, BoltData.NachweisB or MuffenData.NachweisB is
                // false, or when the proof values report failure. All four members must be
                // non-null for this to evaluate.
                return !(HSCB.Nachweis && this.BoltData.NachweisB && this.MuffenData.NachweisB)
                        || this.VProofValues.IsFailed;
            }
        }

        public override bool IsInputValid
        {
            // Input counts as valid when no error message is present. An error with the VARIANTE
            // id is the one exception and does not invalidate input, as in the other results.
            get { return MessageList.All(message =>
            {
                return message.Type != EValidationMessageType.Error || message.ID == EValidationMessageID.VARIANTE;
            }); }
        }


        public IHSCB_Data HSCB
        {
            get
            {
                return hscbData;
            }

            set
            {
                hscbData = value;
                firePropertyChanged<IResultsHSCB>(nameof(HSCB), null, this);
            }
        }

        public IMuffen_Data MuffenData
        {
            get
            {
                return muffenData;
            }

            set
            {
                muffenData = value;
            }
        }

        public IBolt_Data BoltData
        {
            get
            {
                return boltData;
            }

            set
            {
                boltData = value;
            }
        }

        

        public IProofOfHSCBValues VProofValues
        {
            get
            {
                return proofValues;
            }

            set
            {
                proofValues = value;
                firePropertyChanged<IResultsHSCB>(nameof(VProofValues), null, this);
            }
        }

        public IDSTVDimension DSTV
        {
            get
            {
                return dstv;
            }

            set
            {
                dstv = value;
            }
        }

        public IUStirrupDimension VUSD
        {
            get
            {
                return USD;
            }

            set
            {
                USD = value;
            }
        }

        /// <summary>
        /// Builds the tension-chord label as "&lt;count&gt;  EVNODOR-B &lt;type&gt; - &lt;diameter&gt;
        /// - &lt;length&gt;...". Format "{1:#}" rounds to whole numbers and prints nothing for
        /// zero.
        /// </summary>
        public string Zuggurtbezeichnung
        {
            get
            {
                if (this.HSCB == null) return "";
                string strAnzReihen = string.Format("{0}", this.HSCB.AnzahlZuggurt);
                // With two rows the count is split, with the larger half first. Example: 5 gives
                // DivRem 2 remainder 1, so halfplus is 3 and the text is " 3+2" with a leading
                // space; 4 gives 2 and 2, so the text is "2x2".
                if (this.VProofValues.AnzahlReihen == 2) {
                  int half = Math.DivRem(this.HSCB.AnzahlZuggurt, 2, out int remainder);
                  int halfplus = half + remainder;
                  strAnzReihen = halfplus == half ? string.Format("2x{0}", halfplus) : string.Format(" {0}+{1}", halfplus, half);
                }
                // A named DSTV connection overrides any row split: the count becomes row times
                // col, so 3 rows by 2 cols gives "6".
                if (!string.IsNullOrEmpty(this.DSTV.ConnectionName))
                  strAnzReihen = string.Format("{0}", (this.DSTV.row * this.DSTV.col));

                // Each type uses its own length from the proof values. SB adds the Y length, the
                // Biegrollendurchmesser value and a fixed 90, and a type not listed gives an empty
                // label.
                switch (HSCB.Type)
                {
                    case EHSCBType.SH: return string.Format("{0}  EVNODOR-B SH - {1:#} - {2:#}", strAnzReihen, HSCB.Durchmesser, this.VProofValues.TatStablaengeSH);
                    case EHSCBType.S: return string.Format("{0}  EVNODOR-B S - {1:#} - {2:#}", strAnzReihen, HSCB.Durchmesser, this.VProofValues.TatStablaengeS);
                    case EHSCBType.SB: return string.Format("{0}  EVNODOR-B SB - {1:#} - {2:#} - {3:#} - {4:#} - 90", strAnzReihen, HSCB.Durchmesser, this.VProofValues.TatStablaengeSBX, this.VProofValues.TatStablaengeSBY, this.VProofValues.Biegrollendurchmesser);
                    case EHSCBType.SD: return string.Format("{0}  EVNODOR-B SD - {1:#} - {2:#}", strAnzReihen, HSCB.Durchmesser, this.VProofValues.TatStablaenge);
                }
                return "";
            }
        }

        public string Druckgurtbezeichnung
        {
            get
            {
                if (this.HSCB == null) return "";
                // Unlike the tension-chord label, the count here is AnzahlDruckgurt, with no row
                // split and no DSTV override. TatStablaenge is the default length and is used as
                // is for SD.
                double tatStablaenge = this.VProofValues.TatStablaenge;
                switch (HSCB.Type)
                {
                    case EHSCBType.SH:
                        tatStablaenge = this.VProofValues.TatStablaengeSH;
                        return HSCB.Nachweis ? string.Format("{0}  EVNODOR-B SH - {1:#} - {2:#}", HSCB.AnzahlDruckgurt, HSCB.Durchmesser, tatStablaenge) : "";
                    case EHSCBType.S:
                        tatStablaenge = this.VProofValues.TatStablaengeS;
                        return HSCB.Nachweis ? string.Format("{0}  EVNODOR-B S - {1:#} - {2:#}", HSCB.AnzahlDruckgurt, HSCB.Durchmesser, tatStablaenge) : "";
                    case EHSCBType.SB:
					  // For SB the SB label is used when IsColumnHeadConnection is set, or when
					  // MuffenstaebeUntenAenderbar is false and Druckgurtkraft_Ded is not
					  // positive. This branch ignores HSCB.Nachweis and always returns a label.
					  if (this.VCALPAR.IsColumnHeadConnection || 
                          (!this.VProofValues.MuffenstaebeUntenAenderbar 
                          && this.VProofValues.Druckgurtkraft_Ded <= 0)) 
                      {
                        // The X length is shortened by one diameter: TatStablaengeSBX 500 with
                        // Durchmesser 20 prints 480.
                        double TatStablaengeSBX = this.VProofValues.TatStablaengeSBX
                            - HSCB.Durchmesser;
                        double TatStablaengeSBY = this.VProofValues.TatStablaengeSBY;
                        return string.Format("{0}  EVNODOR-B SB - {1:#} - {2:#} - {3:#} - {4:#} - 90",
                          HSCB.AnzahlDruckgurt, HSCB.Durchmesser,
                          TatStablaengeSBX, TatStablaengeSBY,
                          this.VProofValues.Biegrollendurchmesser);
                      } else {
                        // Otherwise SB falls back to an SH label with the SH length, shown only
                        // when HSCB.Nachweis is true.
                        tatStablaenge = this.VProofValues.TatStablaengeSH;
                        return HSCB.Nachweis ? string.Format("{0}  EVNODOR-B SH - {1:#} - {2:#}", HSCB.AnzahlDruckgurt, HSCB.Durchmesser, tatStablaenge) : "";
                      }
                    case EHSCBType.SD:
                        return HSCB.Nachweis ? string.Format("{0}  EVNODOR-B SD - {1:#} - {2:#}", HSCB.AnzahlDruckgurt, HSCB.Durchmesser, tatStablaenge) : "";
                }
                return "";
            }
        }

        public override void Clear()
        {
          // Calculated parameters and proof values are cleared in place, while the Muffen, bolt
          // and HSCB data are replaced by new objects. DSTV and VUSD are left as they are.
          // Replacing HSCB raises its change event before the final Cleared event.
          VCALPAR?.Clear();
          VProofValues?.Clear();

          MuffenData = new CMuffen_Data();
          BoltData = new CBolt_Data();
          HSCB = new CHSCB_Data();

          // Removing from the end keeps the remaining indexes valid while the list shrinks.
          for (int i = messageList.Count - 1; i >= 0; i--)
          {
                IValidationMessage message = this.messageList[i];
                this.messageList.Remove(message);
          }
          firePropertyChanged<IResultsHSCB>("Cleared", null, this);
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // SetType records the actual runtime type, so deserialization rebuilds that type
            // through its serialization constructor.
            info.SetType(this.GetType());
            info.AddValue("HSCB", this.HSCB);
            info.AddValue("VCALPAR", this.VCALPAR);
            info.AddValue("VProofValues", this.VProofValues);
            info.AddValue("BoltData", this.BoltData);
            info.AddValue("MuffenData", this.MuffenData);
            info.AddValue("DSTV", this.DSTV);
            info.AddValue("VUSD", this.VUSD);
        }

        public override string GetXMLValues()
        {
            StringBuilder strBuilder = new StringBuilder();
            strBuilder.Append("<ResultsHSCB>");
            // Proof values and HSCB data are written only when Durchmesser is above 0. The USD
            // values are always written, so an empty result still yields a wrapper that holds
            // them.
            if (hscbData.Durchmesser > 0) {
              strBuilder.Append(((IDataXMLValues)VProofValues).GetXMLValues());
              strBuilder.Append(((IDataXMLValues)hscbData).GetXMLValues());
            }
            strBuilder.Append(((IDataXMLValues)USD).GetXMLValues());
            strBuilder.Append("</ResultsHSCB>");
            return strBuilder.ToString();
        }

        public override void SetXMLValues(XmlNode xmlNode)
        {
            if (xmlNode == null) return;            
            xmlNode = xmlNode.SelectSingleNode("ResultsHSCB");
            // Without a ResultsHSCB child nothing changes. Otherwise the HSCB data, proof values
            // and USD all read from that one node, and DSTV, bolt, Muffen and calculated
            // parameters are not restored from XML.
            if (xmlNode == null) return;  
            ((IDataXMLValues)hscbData).SetXMLValues(xmlNode);
            ((IDataXMLValues)proofValues).SetXMLValues(xmlNode);
            ((IDataXMLValues)USD).SetXMLValues(xmlNode);
        }

        public bool Equals(IResultsHSCB obj)
        {
            bool result = false;
            if(obj != null)
            {
                // Equality compares the XML strings, so only what GetXMLValues writes counts.
                // DSTV, bolt, Muffen and calculated parameters are ignored, and with Durchmesser 0
                // on both sides only the USD values are compared. A null obj gives false.
                string strThis = this.GetXMLValues();
                string strObject = ((IDataXMLValues)obj).GetXMLValues();
                if(string.Equals(strThis, strObject))
                {
                    result = true;
                }
            }
            return result;
        }
    }
}
