/*
 * Collects thirteen sub-result objects for a corbel design with EVNODOR bars, each reachable
 * through a V-prefixed property, and derives display text and a pass/fail verdict from them. The
 * parameterless constructor fills every slot with a new object. IsFailed combines a range check on
 * VHSCCS.Ac_z0 with the IsFailed flags of the sub-results. The stirrup label properties format VSC
 * values according to VCALPAR.ApplicationTyp. GetObjectData and the serialization constructor
 * write and read the same slots under matching keys. Equals compares the text built by
 * GetXMLValues.
 */
using HDFrame;
using EVNODOR.Contracts;
using System;
using System.Text;
using System.Xml;
using System.Runtime.Serialization;

namespace EVNODOR.Project
{
    [Serializable]
    class Results : ResultsBase, IResults
    {
        #region Private fields

        private ICalculatedParameter CALPAR;
        private IConcreteCcompressionFailure CCF;
        private IShearResistanceOfCorbel SRC;
        private IHSCReinforcement HSCCS;
        private ICorbelDimension CD;
        private IHSCAnchorageCoebel HSCAC;
        private IStirrupsCorbel SC;
        private IHSCAnchorageColumn HSCACOL;
        private IShearJoint SJ;
        private IShearResistanceOfNode SRN;
        private ICrackwidth CW;
        private IUStirrupDimension USD;
        private IHSCAnchor EVNODORAnchor;
        /// <summary>
        /// Starts as an empty string, so the getter returns "" rather than null until a value is
        /// set.
        /// </summary>
        private string selectedEVNODOR = "";
        private string selectedEVNODOR2 = "";
        /// <summary>
        /// In this class only Clear writes these three fields, and it sets them to empty, so their
        /// getters return "" unless a subclass or reflection changes them.
        /// </summary>
        private string selectedStirrupColumnO = "";
        private string selectedStirrupColumnKS = "";
        private string selectedStirrupColumnU = "";

        #endregion

        #region Constructor

        /// <summary>
        /// Creates every sub-result up front so that getters such as IsFailed and the stirrup
        /// labels can dereference them without null checks on a fresh object.
        /// </summary>
        public Results()
        {
            CALPAR = new CalculatedParameter();
            CCF = new ConcreteCcompressionFailure();
            SRC = new ShearResistanceOfCorbel();
            HSCCS = new EVNODORReinforcement();
            CD = new CorbelDimension();
            HSCAC = new EVNODORAnchorageCoebel();
            SC = new StirrupsCorbel();
            HSCACOL = new EVNODORAnchorageColumn();
            SJ = new ShearJoint();
            SRN = new ShearResistanceOfNode();
            CW = new Crackwidth();
            USD = new UStirrupDimension();
            VHSCAnchor = new EVNODORAnchor();
        }

        /// <summary>
        /// Each key must match the one written by GetObjectData. Each stored object must be of the
        /// concrete type named in its cast, or the cast throws.
        /// </summary>
        protected Results(SerializationInfo info, StreamingContext context) //HCS Reinforcement Results
        {
            VCALPAR = (CalculatedParameter)info.GetValue("VCALPAR", typeof(CalculatedParameter));
            VCCF = (ConcreteCcompressionFailure)info.GetValue("VCCF", typeof(ConcreteCcompressionFailure));
            VSRC = (ShearResistanceOfCorbel)info.GetValue("VSRC", typeof(ShearResistanceOfCorbel));
            VHSCCS = (EVNODORReinforcement)info.GetValue("VHSCCS", typeof(EVNODORReinforcement));
            VCD = (CorbelDimension)info.GetValue("VCD", typeof(CorbelDimension));
            VHSCAC = (EVNODORAnchorageCoebel)info.GetValue("VHSCAC", typeof(EVNODORAnchorageCoebel));
            VSC = (StirrupsCorbel)info.GetValue("VSC", typeof(StirrupsCorbel));
            VHSCACOL = (EVNODORAnchorageColumn)info.GetValue("VHSCACOL", typeof(EVNODORAnchorageColumn));
            VSJ = (ShearJoint)info.GetValue("VSJ", typeof(ShearJoint));
            VSRN = (ShearResistanceOfNode)info.GetValue("VSRN", typeof(ShearResistanceOfNode));
            VCW = (Crackwidth)info.GetValue("VCW", typeof(Crackwidth));
            VUSD = (UStirrupDimension)info.GetValue("VUSD", typeof(UStirrupDimension));
            VHSCAnchor = (EVNODORAnchor)info.GetValue("VHSCAnchor", typeof(EVNODORAnchor));
        }

        #endregion

        #region Selected Data Sizes

        // Corbel and Stirrups Region
        public string SelectedEVNODOR
        {
            get { return selectedEVNODOR; }
            set
            {
                // string.Equals on two strings compares ordinally, so a change in case alone still
                // counts as a change and raises the event with the old and new text.
                if (!string.Equals(selectedEVNODOR, value))
                {
                    var oldValue = selectedEVNODOR;
                    var newValue = value;
                    selectedEVNODOR = newValue;
                    firePropertyChanged("SelectedEVNODOR", oldValue, newValue);
                }
            }
        }

        public string SelectedEVNODOR2
        {
            get { return selectedEVNODOR2; }
            // Raises no change event, unlike SelectedEVNODOR.
            set { selectedEVNODOR2 = value; }
        }

        /// <summary>
        /// Returns the horizontal stirrup label, or "" for any other application type. Under DIN EN
        /// 1992-1-1 it also needs nSwerfH &gt; 0 and uses LswHor_bcolc as l2. The SIA 262 branch
        /// has no count check and uses LswHor_bcol.
        /// </summary>
        public string SelectedStirrupCorbelH
        {
            // EN1992-1-1 = 0
            get
            {
                // "{0:#}" rounds to a whole number and prints nothing for zero. For example,
                // nSwerfH 3, Dswh 10, LswHor_a 250, LswHor_bcolc 400 and Swhor 100 give "3
                // Ø10-l1=250-l2=400-s=100".
                if (VCALPAR.ApplicationTyp == EApplicationTyp.CorbelDIN_EN1992_1_1 && VSC.nSwerfH > 0)
                    return string.Format("{0:#} Ø{1:#}-l1={2:#}-l2={3:#}-s={4:#}", VSC.nSwerfH, VSC.Dswh, VSC.LswHor_a, VSC.LswHor_bcolc, VSC.Swhor);
                // SIA262 = 1
                else if (VCALPAR.ApplicationTyp == EApplicationTyp.CorbelSIA262_SWTK)
                    return string.Format("{0:#} Ø{1:#}-l1={2:#}-l2={3:#}-s={4:#}", VSC.nSwerfH, VSC.Dswh, VSC.LswHor_a, VSC.LswHor_bcol, VSC.Swhor);
                else
                    return "";
            }
        }

        /// <summary>
        /// Same conditions and layout as SelectedStirrupCorbelH, but under DIN the l2 value is
        /// LswHor_bc.
        /// </summary>
        public string SelectedStirrupCorbelH1
        {
            get
            {
                if (VCALPAR.ApplicationTyp == EApplicationTyp.CorbelDIN_EN1992_1_1 && VSC.nSwerfH > 0)
                    return string.Format("{0:#} Ø{1:#}-l1={2:#}-l2={3:#}-s={4:#}", VSC.nSwerfH, VSC.Dswh, VSC.LswHor_a, VSC.LswHor_bc, VSC.Swhor);
                else if (VCALPAR.ApplicationTyp == EApplicationTyp.CorbelSIA262_SWTK)
                    return string.Format("{0:#} Ø{1:#}-l1={2:#}-l2={3:#}-s={4:#}", VSC.nSwerfH, VSC.Dswh, VSC.LswHor_a, VSC.LswHor_bcol, VSC.Swhor);
                else
                    return "";
            }
        }

        /// <summary>
        /// Both branches produce the same text from LswHor_bcol, so the application type matters
        /// only through the DIN count check.
        /// </summary>
        public string SelectedStirrupCorbelH2
        {
            get
            {
                if (VCALPAR.ApplicationTyp == EApplicationTyp.CorbelDIN_EN1992_1_1 && VSC.nSwerfH > 0)
                    return string.Format("{0:#} Ø{1:#}-l1={2:#}-l2={3:#}-s={4:#}", VSC.nSwerfH, VSC.Dswh, VSC.LswHor_a, VSC.LswHor_bcol, VSC.Swhor);
                else if (VCALPAR.ApplicationTyp == EApplicationTyp.CorbelSIA262_SWTK)
                    return string.Format("{0:#} Ø{1:#}-l1={2:#}-l2={3:#}-s={4:#}", VSC.nSwerfH, VSC.Dswh, VSC.LswHor_a, VSC.LswHor_bcol, VSC.Swhor);
                else
                    return "";
            }
        }
        /// <summary>
        /// Any type other than SIA 262 gets a single vertical stirrup with the fixed count "1", and
        /// l2 is taken from LswVer_b.
        /// </summary>
        public string SelectedStirrupCorbelV
        {
            get
            {
                if (VCALPAR.ApplicationTyp != EApplicationTyp.CorbelSIA262_SWTK)
                    return string.Format("1 Ø{0:#}-l1={1:#}-l2={2:#}", VSC.Dswv, VSC.LswVer_a, VSC.LswVer_b);
                else
                    return "";
            }
        }

        /// <summary>
        /// Unlike the other labels, this one ignores the application type. It depends only on VSC
        /// being present and nSwerfV being positive.
        /// </summary>
        public string SelectedStirrupCorbelV1
        {
            get
            {
                if (VSC != null && VSC.nSwerfV > 0)
                    return string.Format("{0:#} Ø{1:#}-l1={2:#}-l2={3:#}-s={4:#}", VSC.nSwerfV, VSC.Dswv, VSC.LswVer_a, VSC.LswVer_b, VSC.SwVer);
                else
                    return "";
            }
        }

        public string SelectedStirrupCorbelV2
        {
            get
            {
                if (VCALPAR.ApplicationTyp != EApplicationTyp.CorbelSIA262_SWTK)
                {
                    // The second vertical stirrup appears only when VHSCCS reports exactly two
                    // layers, and it uses LswVer_b2 as l2.
                    if (VHSCCS.nLayer == 2)

                        return string.Format("1 Ø{0:#}-l1={1:#}-l2={2:#}", VSC.Dswv, VSC.LswVer_a, VSC.LswVer_b2);
                    else return "";
                }
                else return "";
            }
        }

        public string SelectedStirrupColumnO
        {
            get { return selectedStirrupColumnO; }
        }

        public string SelectedStirrupColumnKS
        {
            get { return selectedStirrupColumnKS; }
        }

        public string SelectedStirrupColumnU
        {
            get { return selectedStirrupColumnU; }
        }

        #endregion



        public override string SolutionName
        {
            // Empty when no EVNODOR is present; for example 4 bars, DA 20, 2 layers and head K give "4
            // EVNODOR-20; 2 Layer; K-Head".
            get { return HSCCS == null || HSCCS.nHSCvorh == 0 ? "" : string.Format("{0} EVNODOR-{1}; {2} Layer; {3}-Head", HSCCS.nHSCvorh, HSCCS.DA, HSCCS.nLayer, HSCCS.EVNODORHead); }
        }

        #region Interface Members

        /// <summary>
        /// These properties read and replace the backing fields directly, with no change event.
        /// Because a setter can store null, Clear guards each call with ?.
        /// </summary>
        public ICalculatedParameter VCALPAR
        {
            get { return CALPAR; }
            set { CALPAR = value; }
        }

        public IConcreteCcompressionFailure VCCF
        {
            get { return CCF; }
            set { CCF = value; }
        }

        public IShearResistanceOfCorbel VSRC
        {
            get { return SRC; }
            set { SRC = value; }
        }

        public IHSCReinforcement VHSCCS
        {
            get { return HSCCS; }
            set { HSCCS = value; }
        }

        public ICorbelDimension VCD
        {
            get { return CD; }
            set { CD = value; }
        }

        public IHSCAnchorageCoebel VHSCAC
        {
            get { return HSCAC; }
            set { HSCAC = value; }
        }

        public IStirrupsCorbel VSC
        {
            get { return SC; }
            set { SC = value; }
        }


        public IHSCAnchorageColumn VHSCACOL
        {
            get { return HSCACOL; }
            set { HSCACOL = value; }
        }

        public IShearJoint VSJ
        {
            get { return SJ; }
            set { SJ = value; }
        }

        public IShearResistanceOfNode VSRN
        {
            get { return SRN; }
            set { SRN = value; }
        }

        public ICrackwidth VCW
        {
            get { return CW; }
            set { CW = value; }
        }

        public IUStirrupDimension VUSD
        {
            get { return USD; }
            set { USD = value; }
        }

        public IHSCAnchor VHSCAnchor { get => this.EVNODORAnchor; set => this.EVNODORAnchor = value; }

        #endregion

        #region IResults Members

        public override bool IsFailed
        {
            get
            {
                // An Ac_z0 value outside 0.4 to 2 fails the result whatever the checks report. For
                // example, 0.3 returns true at once, while 1.0 defers to the sub-results.
                if (VHSCCS.Ac_z0 < 0.4 || VHSCCS.Ac_z0 > 2)
                {
                    return true;
                }
                else
                    return !(
                        !VCCF.IsFailed &&
                        !VSRC.IsFailed &&
                        !VHSCCS.IsFailed &&
                        !VCD.IsFailed &&
                        !VHSCAC.IsFailed &&
                        !VSC.IsFailed &&
                        !VHSCACOL.IsFailed &&
                        !VSJ.IsFailed &&
                        !VSRN.IsFailed)
                        ||
                        VCW.IsFailed;
            }
        }

        public override bool IsInputValid
        {
            get
            {
                // Any Error message makes the input invalid, except one with the ID VARIANTE.
                // Warnings and other types never do.
                foreach (IValidationMessage message in MessageList)
                {
                    // Every entry must be a ValidationMessage, or this cast throws
                    // InvalidCastException.
                    var msg = (ValidationMessage)message;
                    if (msg.Type == EValidationMessageType.Error && msg.ID != EValidationMessageID.VARIANTE)
                        return false;
                }
                return true;
            }
        }

        public override void Clear()
        {
            // Goes through the property, so a change event fires if the value was not already
            // empty. The other four fields are reset silently.
            SelectedEVNODOR = "";
            selectedEVNODOR2 = "";
            selectedStirrupColumnO = "";
            selectedStirrupColumnKS = "";
            selectedStirrupColumnU = "";

            VCALPAR?.Clear();
            VCCF?.Clear();
            VSRC?.Clear();
            VHSCCS?.Clear();
            VCD?.Clear();
            VHSCAC?.Clear();
            VSC?.Clear();
            VHSCACOL?.Clear();
            VSJ?.Clear();
            VSRN?.Clear();
            VCW?.Clear();

            // Walks backwards so that removing an entry does not shift the indices still to be
            // visited. Messages with the IDs ACD, SRN, SWMAX and TPMIN survive a Clear.
            for (int i = messageList.Count - 1; i >= 0; i--)
            {
                var item = messageList[i];

                if (item.ID != EValidationMessageID.ACD &&
                    item.ID != EValidationMessageID.SRN &&
                    item.ID != EValidationMessageID.SWMAX &&
                    item.ID != EValidationMessageID.TPMIN)
                {
                    messageList.Remove(item);
                }
            }

            // Reports the whole object as the new value, so listeners can refresh everything at
            // once instead of property by property.
            firePropertyChanged("Cleared", null, this);
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // SetType records the runtime type, so deserialization calls that type's serialization
            // constructor. That constructor reads back these thirteen keys.
            info.SetType(GetType());
            info.AddValue("VCALPAR", VCALPAR);
            info.AddValue("VCCF", VCCF);
            info.AddValue("VSRC", VSRC);
            info.AddValue("VHSCCS", VHSCCS);
            info.AddValue("VCD", VCD);
            info.AddValue("VHSCAC", VHSCAC);
            info.AddValue("VSC", VSC);
            info.AddValue("VHSCACOL", VHSCACOL);
            info.AddValue("VSJ", VSJ);
            info.AddValue("VSRN", VSRN);
            info.AddValue("VCW", VCW);
            info.AddValue("VUSD", VUSD);
            info.AddValue("VHSCAnchor", VHSCAnchor);
        }

        public override string GetXMLValues()
        {
            var xmlString = new StringBuilder();
            xmlString.Append("<Results>");
            // Writes only an empty Results element when no EVNODOR solution exists, so Equals treats
            // all such results as equal.
            if (SolutionName != "")
            {
                // The sub-elements appear in a fixed order, so two results that differ only in
                // order cannot occur and the string comparison in Equals stays meaningful.
                xmlString.Append(HDFrame.XML.ValueString("SolutionName", SolutionName));
                xmlString.Append(HDFrame.XML.ValueString("SelectedStirrupCorbelH", SelectedStirrupCorbelH));
                xmlString.Append(HDFrame.XML.ValueString("SelectedStirrupCorbelH1", SelectedStirrupCorbelH1));
                xmlString.Append(HDFrame.XML.ValueString("SelectedStirrupCorbelH2", SelectedStirrupCorbelH2));
                xmlString.Append(HDFrame.XML.ValueString("SelectedStirrupCorbelV", SelectedStirrupCorbelV));
                xmlString.Append(HDFrame.XML.ValueString("SelectedStirrupCorbelV1", SelectedStirrupCorbelV1));
                xmlString.Append(HDFrame.XML.ValueString("SelectedStirrupCorbelV2", SelectedStirrupCorbelV2));
                // VUSD and VHSCAnchor add their own XML fragments. Any value they leave out does
                // not affect Equals.
                xmlString.Append(VUSD.GetXMLValues());
                xmlString.Append(VHSCAnchor.GetXMLValues());
            }
            xmlString.Append("</Results>");
            return xmlString.ToString();
        }

        public override void SetXMLValues(XmlNode xmlNode)
        {
            XmlNode resultsNode = xmlNode?.SelectSingleNode("Results");
        }

        public bool Equals(IResults obj)
        {
            if (obj == null) return false;
            // Two results are equal when their XML text matches character for character. A
            // rounding difference in a formatted label therefore counts as a difference.
            return string.Equals(GetXMLValues(), obj.GetXMLValues());
        }

        #endregion
    }
}
