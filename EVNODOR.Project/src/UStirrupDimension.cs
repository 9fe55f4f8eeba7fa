/*
 * Describes up to three stirrup shapes, U1 to U3, each with a count and the measures B, H, Ds and
 * S, as plain settable values. Clear zeroes all fifteen values. GetXMLValues writes them grouped
 * by shape into one UStirrupDimension element. SetXMLValues looks up each value by name, so the
 * order in which they are read need not match the order in which they are written.
 */
using HDFrame.Data;
using EVNODOR.Contracts;
using System.Text;
using System.Xml;

namespace EVNODOR.Project
{
    [System.Serializable()]
    public class UStirrupDimension : IUStirrupDimension, IDataXMLValues
    {
        #region IUStirrupDimension Member
        /// <summary>
        /// Counts are plain ints with no lower bound, so a negative count is stored and written as
        /// it is.
        /// </summary>
        public int StirrupU1_Count { get; set; }
        public int StirrupU2_Count { get; set; }
        public int StirrupU3_Count { get; set; }
        public double StirrupU1_B { get; set; }
        public double StirrupU1_H { get; set; }
        public double StirrupU2_B { get; set; }
        public double StirrupU2_H { get; set; }
        public double StirrupU3_B { get; set; }
        public double StirrupU3_H { get; set; }

        public double StirrupU1_Ds { get; set; }
        public double StirrupU2_Ds { get; set; }
        public double StirrupU3_Ds { get; set; }

        public double StirrupU1_S { get; set; }
        public double StirrupU2_S { get; set; }
        public double StirrupU3_S { get; set; }

        /// <summary>
        /// After this, a save writes every count as 0 and every measure as 0.0.
        /// </summary>
        public void Clear()
        {
            StirrupU1_Count = 0;
            StirrupU2_Count = 0;
            StirrupU3_Count = 0;
            StirrupU1_B = 0.0;
            StirrupU1_H = 0.0;
            StirrupU2_B = 0.0;
            StirrupU2_H = 0.0;
            StirrupU3_B = 0.0;
            StirrupU3_H = 0.0;

            StirrupU1_Ds = 0.0;
            StirrupU2_Ds = 0.0;
            StirrupU3_Ds = 0.0;

            StirrupU1_S = 0.0;
            StirrupU2_S = 0.0;
            StirrupU3_S = 0.0;
        }
        #endregion

        #region IDataXMLValues Member
        /// <summary>
        /// Counts are written with no format. Measures are written with one decimal in the current
        /// culture's number format, so a B of 12.46 is written as 12.5.
        /// </summary>
        public string GetXMLValues()
        {
            var sb = new StringBuilder();

            sb.Append("<UStirrupDimension>");
            sb.Append(HDFrame.XML.ValueString("StirrupU1_Count", StirrupU1_Count.ToString()));
            sb.Append(HDFrame.XML.ValueString("StirrupU1_B", StirrupU1_B.ToString("0.0")));
            sb.Append(HDFrame.XML.ValueString("StirrupU1_H", StirrupU1_H.ToString("0.0")));
            sb.Append(HDFrame.XML.ValueString("StirrupU1_Ds", StirrupU1_Ds.ToString("0.0")));
            sb.Append(HDFrame.XML.ValueString("StirrupU1_S", StirrupU1_S.ToString("0.0")));

            // The same five entries follow for the second and third shapes. The shape index in
            // each element name is what lets SetXMLValues find the entry.
            sb.Append(HDFrame.XML.ValueString("StirrupU2_Count", StirrupU2_Count.ToString()));
            sb.Append(HDFrame.XML.ValueString("StirrupU2_B", StirrupU2_B.ToString("0.0")));
            sb.Append(HDFrame.XML.ValueString("StirrupU2_H", StirrupU2_H.ToString("0.0")));
            sb.Append(HDFrame.XML.ValueString("StirrupU2_Ds", StirrupU2_Ds.ToString("0.0")));
            sb.Append(HDFrame.XML.ValueString("StirrupU2_S", StirrupU2_S.ToString("0.0")));

            sb.Append(HDFrame.XML.ValueString("StirrupU3_Count", StirrupU3_Count.ToString()));
            sb.Append(HDFrame.XML.ValueString("StirrupU3_B", StirrupU3_B.ToString("0.0")));
            sb.Append(HDFrame.XML.ValueString("StirrupU3_H", StirrupU3_H.ToString("0.0")));
            sb.Append(HDFrame.XML.ValueString("StirrupU3_Ds", StirrupU3_Ds.ToString("0.0")));
            sb.Append(HDFrame.XML.ValueString("StirrupU3_S", StirrupU3_S.ToString("0.0")));
            sb.Append("</UStirrupDimension>");
            return sb.ToString();
        }

        /// <summary>
        /// Expects the parent of the UStirrupDimension element. A null node or a missing child
        /// returns early and leaves every value unchanged rather than cleared, so call Clear first
        /// when a blank state is needed.
        /// </summary>
        public void SetXMLValues(XmlNode xmlNode)
        {
            if (xmlNode == null)
                return;

            xmlNode = xmlNode.SelectSingleNode("UStirrupDimension");
            if (xmlNode == null)
                return;

            // Each value is found by element name, and every entry, counts included, passes 0 as
            // the default argument, unlike the bar counts in ProofOfHSCBValues, which pass 1.
            StirrupU1_B = HDFrame.XML.GetAttributes(xmlNode.SelectSingleNode("StirrupU1_B"), "value", 0.0);
            StirrupU1_H = HDFrame.XML.GetAttributes(xmlNode.SelectSingleNode("StirrupU1_H"), "value", 0.0);
            StirrupU1_Ds = HDFrame.XML.GetAttributes(xmlNode.SelectSingleNode("StirrupU1_Ds"), "value", 0.0);
            StirrupU1_S = HDFrame.XML.GetAttributes(xmlNode.SelectSingleNode("StirrupU1_S"), "value", 0.0);
            StirrupU1_Count = HDFrame.XML.GetAttributes(xmlNode.SelectSingleNode("StirrupU1_Count"), "value", 0);

            StirrupU2_B = HDFrame.XML.GetAttributes(xmlNode.SelectSingleNode("StirrupU2_B"), "value", 0.0);
            StirrupU2_H = HDFrame.XML.GetAttributes(xmlNode.SelectSingleNode("StirrupU2_H"), "value", 0.0);
            StirrupU2_Ds = HDFrame.XML.GetAttributes(xmlNode.SelectSingleNode("StirrupU2_Ds"), "value", 0.0);
            StirrupU2_S = HDFrame.XML.GetAttributes(xmlNode.SelectSingleNode("StirrupU2_S"), "value", 0.0);
            StirrupU2_Count = HDFrame.XML.GetAttributes(xmlNode.SelectSingleNode("StirrupU2_Count"), "value", 0);

            StirrupU3_B = HDFrame.XML.GetAttributes(xmlNode.SelectSingleNode("StirrupU3_B"), "value", 0.0);
            StirrupU3_H = HDFrame.XML.GetAttributes(xmlNode.SelectSingleNode("StirrupU3_H"), "value", 0.0);
            StirrupU3_Ds = HDFrame.XML.GetAttributes(xmlNode.SelectSingleNode("StirrupU3_Ds"), "value", 0.0);
            StirrupU3_S = HDFrame.XML.GetAttributes(xmlNode.SelectSingleNode("StirrupU3_S"), "value", 0.0);
            StirrupU3_Count = HDFrame.XML.GetAttributes(xmlNode.SelectSingleNode("StirrupU3_Count"), "value", 0);
        }
        #endregion
    }
}
