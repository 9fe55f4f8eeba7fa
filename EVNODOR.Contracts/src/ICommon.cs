using HDFrame.Data;
using System.ComponentModel;

namespace EVNODOR.Contracts
{
    /// <summary>
    /// Interface to specify the common properties and methods
    /// </summary>
    public interface ICommon: INotifyPropertyChanged, IDataXMLValues
    {
        /// <summary>
        /// design code design code[EC2|DIN1045].
        /// </summary>
        EDesignCode DesignCode { get; set; }
        /// <summary>
        /// remark field.
        /// </summary>
        string Remark { get; set; }
        /// <summary>
        /// the design instance count.<br/>
        /// for general values is 0.
        /// </summary>
        int Count { get; set; }

        /// <summary>
        /// Comparison of values against another common data set, used in place of object.Equals.
        /// </summary>
        bool Equals(ICommon obj);
    }
}
