/*
 * Holds a set of design loads: two partial factors and six measured load quantities, each with a
 * default. Each quantity setter moves the PropertyChanged subscription from the old object to the
 * new one. Changes inside a quantity therefore reach this object's listeners through
 * OnPropertyChanged. The state is persisted two ways: binary serialization through the
 * ISerializable constructor and GetObjectData, and an XML fragment written by GetXMLValues and
 * read back by SetXMLValues. Equals compares two loads by that XML text, so detail lost in its
 * formatting is ignored when comparing.
 */
using HDFrame;
using HDFrame.Data;
using HDFrame.Measurement;
using EVNODOR.Contracts;
using System;
using System.Xml;

namespace EVNODOR.Project
{
    /// <summary>
    /// With ISerializable, the formatter calls the protected constructor and GetObjectData rather
    /// than copying fields one by one.
    /// </summary>
    [Serializable]
    class DesignLoad : NotifyPropertyChanged, IDesignLoad, IDataXMLValues, System.Runtime.Serialization.ISerializable
    {
        /// <summary>
        /// The same numbers serve as the fallbacks in SetXMLValues when a factor node is missing.
        /// </summary>
        private double m_gammaG = 1.35;
        private double m_gammaQ = 1.50;
        /// <summary>
        /// The six quantity fields start null. The constructor assigns them through the setters, so
        /// the first assignment has nothing to unsubscribe and only subscribes.
        /// </summary>
        private IMeasurementProperty<Pointload> m_Fed = null;
        private IMeasurementProperty<Pointload> m_Hed = null;
        private IMeasurementProperty<Pointload> m_Ned = null;
        private IMeasurementProperty<Pointload> m_Ved = null;
        private IMeasurementProperty<Lineload> m_Pd = null;
        private IMeasurementProperty<PointMoment> m_Med = null;
        public DesignLoad()
        {
            // Assigning through the properties hooks each quantity's PropertyChanged before the
            // values below are written, so any notification those writes raise is forwarded.
            Fed = new MeasurementProperty<Pointload>("Fed");
            Hed = new MeasurementProperty<Pointload>("Hed");
            Ned = new MeasurementProperty<Pointload>("Ned");
            Ved = new MeasurementProperty<Pointload>("Ved");
            Pd = new MeasurementProperty<Lineload>("Pd");
            Med = new MeasurementProperty<PointMoment>("Med");
            // Defaults are written in kN, kN/m and kNm, the same units GetXMLValues and
            // SetXMLValues use.
            this.Fed[Pointload.kN] = 300.0;
            this.Hed[Pointload.kN] = 100.0;
            this.Ved[Pointload.kN] = 200.0;
            this.Ned[Pointload.kN] = 0.0;
            this.Pd[Lineload.kN_m] = 0.0;
            this.Med[PointMoment.kNm] = 25;
        }
        public double GammaG
        {
            get => this.m_gammaG;
            set
            {
                // Exact double comparison: setting the current value returns without raising an
                // event.
                if (value == this.GammaG) return;
                double thisValue = this.m_gammaG;
                double value1 = value;
                this.m_gammaG = value1;
                this.firePropertyChanged<double>("GammaG", thisValue, value1);
            }
        }
        public double GammaQ
        {
            get => this.m_gammaQ;
            set
            {
                if (value == this.GammaQ) return;
                double thisValue = this.m_gammaQ;
                double value1 = value;
                this.m_gammaQ = value1;
                this.firePropertyChanged<double>("GammaQ", thisValue, value1);
            }
        }
        public IMeasurementProperty<Pointload> Fed
        {
            get => this.m_Fed;
            set
            {
                // Reassigning the same object does nothing, so the handler is not removed and
                // re-added and no event fires.
                if (object.ReferenceEquals(value, this.m_Fed))
                    return;
                IMeasurementProperty<Pointload> thisValue = this.m_Fed;
                IMeasurementProperty<Pointload> value1 = value;
                // The handler is removed from the old quantity before it is replaced; otherwise
                // the old object would keep forwarding its changes and keep a reference to this
                // one.
                if (this.Fed != null)
                    this.Fed.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(this.OnPropertyChanged);
                this.m_Fed = value1;
                // A null value leaves no subscription. GetXMLValues and SetXMLValues index the
                // fields without a check, so they expect them non-null.
                if (this.Fed != null)
                    this.Fed.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.OnPropertyChanged);
                this.firePropertyChanged<IMeasurementProperty<Pointload>>("Fed", thisValue, value1);
            }
        }
        public IMeasurementProperty<Pointload> Hed
        {
            get => this.m_Hed;
            set
            {
                if (object.ReferenceEquals(value, this.m_Hed))
                    return;
                IMeasurementProperty<Pointload> thisValue = this.m_Hed;
                IMeasurementProperty<Pointload> value1 = value;
                if (this.Hed != null)
                    this.Hed.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(this.OnPropertyChanged);
                this.m_Hed = value1;
                if (this.Hed != null)
                    this.Hed.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.OnPropertyChanged);
                this.firePropertyChanged<IMeasurementProperty<Pointload>>("Hed", thisValue, value1);
            }
        }
        public IMeasurementProperty<Pointload> Ned
        {
            get => this.m_Ned;
            set
            {
                if (object.ReferenceEquals(value, this.m_Ned))
                    return;
                IMeasurementProperty<Pointload> thisValue = this.m_Ned;
                IMeasurementProperty<Pointload> value1 = value;
                if (this.Ned != null)
                    this.Ned.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(this.OnPropertyChanged);
                this.m_Ned = value1;
                if (this.Ned != null)
                    this.Ned.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.OnPropertyChanged);
                this.firePropertyChanged<IMeasurementProperty<Pointload>>("Ned", thisValue, value1);
            }
        }
        public IMeasurementProperty<Pointload> Ved
        {
            get => this.m_Ved;
            set
            {
                if (object.ReferenceEquals(value, this.m_Ved))
                    return;
                IMeasurementProperty<Pointload> thisValue = this.m_Ved;
                IMeasurementProperty<Pointload> value1 = value;
                if (this.Ved != null)
                    this.Ved.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(this.OnPropertyChanged);
                this.m_Ved = value1;
                if (this.Ved != null)
                    this.Ved.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.OnPropertyChanged);
                this.firePropertyChanged<IMeasurementProperty<Pointload>>("Ved", thisValue, value1);
            }
        }
        public IMeasurementProperty<Lineload> Pd
        {
            get => this.m_Pd;
            set
            {
                if (object.ReferenceEquals(value, this.m_Pd))
                    return;
                IMeasurementProperty<Lineload> thisValue = this.m_Pd;
                IMeasurementProperty<Lineload> value1 = value;
                if (this.Pd != null)
                    this.Pd.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(this.OnPropertyChanged);
                this.m_Pd = value1;
                if (this.Pd != null)
                    this.Pd.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.OnPropertyChanged);
                this.firePropertyChanged<IMeasurementProperty<Lineload>>("Pd", thisValue, value1);
            }
        }
        public IMeasurementProperty<PointMoment> Med
        {
            get => this.m_Med;
            set
            {
                if (object.ReferenceEquals(value, this.Med))
                    return;
                IMeasurementProperty<PointMoment> thisValue = this.Med;
                IMeasurementProperty<PointMoment> value1 = value;
                if (this.Med != null)
                    this.Med.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(this.OnPropertyChanged);
                this.m_Med = value1;
                if (this.Med != null)
                    this.Med.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.OnPropertyChanged);
                this.firePropertyChanged<IMeasurementProperty<PointMoment>>("Med", thisValue, value1);
            }
        }
        /// <summary>
        /// Field initializers run before this body, so the gamma setters compare against 1.35 and
        /// 1.50. A stored value equal to those raises no event. The quantities go through the
        /// setters, so the subscriptions are rebuilt for the deserialized objects.
        /// </summary>
        protected DesignLoad(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
        {
            // Keys must match those written in GetObjectData; GetValue throws when a key is
            // absent.
            this.GammaG = (double)info.GetValue("GammaG", typeof(double));
            this.GammaQ = (double)info.GetValue("GammaQ", typeof(double));
            this.Fed = (IMeasurementProperty<Pointload>)info.GetValue("Fed", typeof(IMeasurementProperty<Pointload>));
            this.Hed = (IMeasurementProperty<Pointload>)info.GetValue("Hed", typeof(IMeasurementProperty<Pointload>));
            this.Ned = (IMeasurementProperty<Pointload>)info.GetValue("Ned", typeof(IMeasurementProperty<Pointload>));
            this.Ved = (IMeasurementProperty<Pointload>)info.GetValue("Ved", typeof(IMeasurementProperty<Pointload>));
            this.Pd = (IMeasurementProperty<Lineload>)info.GetValue("Pd", typeof(IMeasurementProperty<Lineload>));
            this.Med = (IMeasurementProperty<PointMoment>)info.GetValue("Med", typeof(IMeasurementProperty<PointMoment>));
        }
        public virtual void GetObjectData(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
        {
            // Recording the runtime type rebuilds a derived instance as its own type, which then
            // needs its own deserialization constructor.
            info.SetType(this.GetType());
            info.AddValue("GammaG", this.GammaG);
            info.AddValue("GammaQ", this.GammaQ);
            // Quantities are stored as objects, so how they serialize is up to their own types.
            info.AddValue("Fed", this.Fed);
            info.AddValue("Hed", this.Hed);
            info.AddValue("Ned", this.Ned);
            info.AddValue("Ved", this.Ved);
            info.AddValue("Pd", this.Pd);
            info.AddValue("Med", this.Med);
        }
        public string GetXMLValues()
        {
            // Builds a flat fragment with one child per value. SetXMLValues later reads each
            // child's "value" attribute.
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            stringBuilder.Append("<DesignLoad>");
            // "0.##" keeps at most two decimals, for example 1.5 -> "1.5", 1.0 -> "1", 1.234 ->
            // "1.23". A factor with more decimals does not survive the XML round trip.
            stringBuilder.Append(HDFrame.XML.ValueString("GammaG", this.GammaG.ToString("0.##")));
            stringBuilder.Append(HDFrame.XML.ValueString("GammaQ", this.GammaQ.ToString("0.##")));
            // Each load is written in one fixed unit, whatever unit the quantity shows.
            // SetXMLValues reads it back in that same unit.
            stringBuilder.Append(HDFrame.XML.ValueString("Fed", this.m_Fed[Pointload.kN].ToString()));
            stringBuilder.Append(HDFrame.XML.ValueString("Hed", this.m_Hed[Pointload.kN].ToString()));
            stringBuilder.Append(HDFrame.XML.ValueString("Ned", this.m_Ned[Pointload.kN].ToString()));
            stringBuilder.Append(HDFrame.XML.ValueString("Ved", this.m_Ved[Pointload.kN].ToString()));
            stringBuilder.Append(HDFrame.XML.ValueString("Pd", this.m_Pd[Lineload.kN_m].ToString()));
            stringBuilder.Append(HDFrame.XML.ValueString("Med", this.m_Med[PointMoment.kNm].ToString()));
            stringBuilder.Append("</DesignLoad>");
            return stringBuilder.ToString();
        }
        public void SetXMLValues(XmlNode xmlNode)
        {
            // A null node, or one without a DesignLoad child, leaves every value unchanged. The
            // caller passes the parent of the fragment, not the DesignLoad element itself.
            if (xmlNode == null) return;
            xmlNode = xmlNode.SelectSingleNode("DesignLoad");
            if (xmlNode == null) return;
            // The factors are written to the fields directly, bypassing the setters, so no GammaG
            // or GammaQ event is raised.
            this.m_gammaG = HDFrame.XML.GetAttributes<double>(xmlNode.SelectSingleNode("GammaG"), "value", 1.35);
            this.m_gammaQ = HDFrame.XML.GetAttributes<double>(xmlNode.SelectSingleNode("GammaQ"), "value", 1.50);
            // A missing node yields 0.0, not the constructor default. For example, a fragment
            // without Fed sets Fed to 0 kN rather than 300. Values go into the existing quantity
            // objects, so the subscriptions stay in place.
            this.m_Fed[Pointload.kN] = HDFrame.XML.GetAttributes<double>(xmlNode.SelectSingleNode("Fed"), "value", 0.0);
            this.m_Hed[Pointload.kN] = HDFrame.XML.GetAttributes<double>(xmlNode.SelectSingleNode("Hed"), "value", 0.0);
            this.m_Ned[Pointload.kN] = HDFrame.XML.GetAttributes<double>(xmlNode.SelectSingleNode("Ned"), "value", 0.0);
            this.m_Ved[Pointload.kN] = HDFrame.XML.GetAttributes<double>(xmlNode.SelectSingleNode("Ved"), "value", 0.0);
            this.m_Pd[Lineload.kN_m] = HDFrame.XML.GetAttributes<double>(xmlNode.SelectSingleNode("Pd"), "value", 0.0);
            this.m_Med[PointMoment.kNm] = HDFrame.XML.GetAttributes<double>(xmlNode.SelectSingleNode("Med"), "value", 0.0);
        }

        /// <summary>
        /// Two loads are equal when their whole XML strings match. Factors of 1.349 and 1.351 both
        /// print as "1.35" and count as equal. The cast requires obj to also implement
        /// IDataXMLValues.
        /// </summary>
        public bool Equals(IDesignLoad obj)
        {
            return obj != null && string.Equals(this.GetXMLValues(), ((IDataXMLValues)obj).GetXMLValues());
        }

        /// <summary>
        /// Forwards a change from any subscribed quantity, passing on the quantity's own property
        /// name and event args rather than the name of the property on this object.
        /// </summary>
        private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            this.firePropertyChanged(e.PropertyName, e); 
        }     
    }
}
