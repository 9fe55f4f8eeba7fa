/*
 * Holds a project's design code, remark and count, and raises a change notification carrying the
 * old and new value whenever a setter receives a different value. GetXMLValues writes the three
 * values into a Common fragment. SetXMLValues reads them back from a child Common node. Equals
 * compares two instances by their serialized fragments.
 */
using HDFrame;
using EVNODOR.Contracts;
using System;
using System.Linq;
using System.Text;
using System.Xml;
using devDept.Geometry;


namespace EVNODOR.Project
{
    [Serializable]
    class Common : NotifyPropertyChanged, ICommon
    {
        string remark = string.Empty;
        public int Count
        {
            get => count;
            set
            {
                // Assigning an equal value does nothing, so listeners hear only real changes.
                if (!object.Equals(this.Count, value))
                {
                    var oldValue = this.Count;
                    var newValue = value;
                    this.count = newValue;
                    this.firePropertyChanged(nameof(Count), oldValue, newValue);
                }
            }
        }
        public string Remark
        {
            get => remark;
            set
            {
                // string.Equals here is ordinal and case-sensitive, so a change of letter case
                // alone still raises a notification.
                if (!string.Equals(this.Remark, value))
                {
                    var oldValue = this.Remark;
                    var newValue = value;
                    this.remark = newValue;
                    firePropertyChanged(nameof(Remark), oldValue, newValue);
                }
            }
        }

        EDesignCode designcode = EDesignCode.KDS14;
        public EDesignCode DesignCode
        {
            get => designcode;
            set
            {
                if (!(DesignCode == value))
                {
                    var oldValue = this.DesignCode;
                    var newValue = value;
                    this.designcode = newValue;
                    firePropertyChanged(nameof(DesignCode), oldValue, newValue);
                }
            }

        }
        /// <summary>
        /// Starts at 1, the same value SetXMLValues passes as its default for Count.
        /// </summary>
        int count = 1;

        public Common()
        {
        }

        public string GetXMLValues()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append($"<Common>");
            sb.Append(XML.ValueString("DesignCode", this.DesignCode.ToString()));
            sb.Append(XML.ValueString("Remark", this.Remark));
            sb.Append(XML.ValueString("Count", this.Count.ToString()));
            sb.Append($"</Common>");
            return sb.ToString();
        }

        public void SetXMLValues(XmlNode xmlNode)
        {
            if (xmlNode == null) return;
            // Looks for a Common child of the given node; if there is none, every current value is
            // kept.
            xmlNode = xmlNode.SelectSingleNode("Common");
            if (xmlNode == null) return;
            // Writes the backing fields directly, so loading raises no property-change
            // notifications.
            this.designcode = XML.GetAttributes<EDesignCode>(xmlNode.SelectSingleNode(nameof(DesignCode)), "value", default);
            this.remark = XML.GetAttributes<string>(xmlNode.SelectSingleNode(nameof(Remark)), "value", string.Empty);
            this.count = XML.GetAttributes<int>(xmlNode.SelectSingleNode(nameof(Count)), "value", 1);
        }


        public bool Equals(ICommon obj)
        {
            if (obj == null) return false;
            // Comparing serialized text makes two distinct instances equal when their design code,
            // remark and count all match.
            return string.Equals(GetXMLValues(), obj.GetXMLValues());
        }
    }
}
