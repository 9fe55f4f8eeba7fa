/*
 * Keeps four strings, raises a change notification whenever one of them is set to a different
 * value, and writes and reads them as a Stamp XML element. Two stamps count as equal when their
 * serialised elements are identical text, so equality follows exactly what GetXMLValues writes.
 */
using HDFrame.Data;
using EVNODOR.Contracts;
using HDFrame;
using System;
using System.Linq;
using System.Text;

namespace EVNODOR.Project
{
    [Serializable()]
    class Stamp : NotifyPropertyChanged, IStamp, IDataXMLValues
    {
        #region Private fields
        /// <summary>
        /// The fields start as empty strings, so two new stamps are equal under Equals.
        /// </summary>
        private string versionno = string.Empty;
        private string ts = string.Empty;
        private string os = string.Empty;
        private string uid = string.Empty;
        #endregion

        #region IStamp Member
        public string VersionNo
        {
            get { return versionno; }
            set
            {
                // string.Equals compares ordinally and treats two nulls as equal, so a change in
                // letter case alone still fires the notification, while setting null twice fires
                // only once.
                if (!string.Equals(this.VersionNo, value))
                {
                    var oldValue = this.VersionNo;
                    var newValue = value;
                    this.versionno = newValue;
                    this.firePropertyChanged("VersionNo", oldValue, newValue);
                }
            }
        }
        public string TS
        {
            get { return ts; }
            set
            {
                if (!string.Equals(this.TS, value))
                {
                    var oldValue = this.TS;
                    var newValue = value;
                    this.ts = newValue;
                    this.firePropertyChanged("TS", oldValue, newValue);
                }
            }
        }

        public string UID
        {
            get { return uid; }
            set
            {
                if (!string.Equals(this.UID, value))
                {
                    var oldValue = this.UID;
                    var newValue = value;
                    this.uid = newValue;
                    this.firePropertyChanged("UID", oldValue, newValue);
                }
            }
        }

        public string OS
        {
            get { return os; }
            set
            {
                if (!string.Equals(this.OS, value))
                {
                    var oldValue = this.OS;
                    var newValue = value;
                    this.os = newValue;
                    this.firePropertyChanged("OS", oldValue, newValue);
                }
            }
        }
        #endregion

        #region IDataXMLValues Member
        public string GetXMLValues()
        {
            var sb = new StringBuilder();

            sb.Append("<Stamp>");
            sb.Append(HDFrame.XML.ValueString("VersionNo", this.VersionNo));
            sb.Append(HDFrame.XML.ValueString("TS", this.TS));
            sb.Append(HDFrame.XML.ValueString("OS", this.OS));
            sb.Append(HDFrame.XML.ValueString("UID", this.UID));
            sb.Append("</Stamp>");
            return sb.ToString();
        }

        /// <summary>
        /// Assigns the backing fields directly instead of the properties, so a load raises no
        /// change notifications. A null node or a missing Stamp child leaves all four values as
        /// they were.
        /// </summary>
        public void SetXMLValues(System.Xml.XmlNode xmlNode)
        {
            if (xmlNode == null)
                return;

            xmlNode = xmlNode.SelectSingleNode("Stamp");
            if (xmlNode == null)
                return;

            this.versionno = HDFrame.XML.GetAttributes(xmlNode.SelectSingleNode("VersionNo"), "value", string.Empty);
            this.ts = HDFrame.XML.GetAttributes(xmlNode.SelectSingleNode("TS"), "value", string.Empty);
            this.os = HDFrame.XML.GetAttributes(xmlNode.SelectSingleNode("OS"), "value", string.Empty);
            this.uid = HDFrame.XML.GetAttributes(xmlNode.SelectSingleNode("UID"), "value", string.Empty);
        }
        #endregion

        #region IEquatable<IStamp> Member
        /// <summary>
        /// Compares the whole serialised text, which covers VersionNo, TS, OS and UID in that
        /// order. The other stamp must also implement IDataXMLValues, or the cast throws
        /// InvalidCastException; a null argument gives false.
        /// </summary>
        public bool Equals(IStamp obj)
        {
            return (obj != null && string.Equals(this.GetXMLValues(), ((IDataXMLValues)obj).GetXMLValues())) ? true : false;
        }
        #endregion
    }
}
