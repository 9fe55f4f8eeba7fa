/*
 * An observable, XML-persistable collection of IHSCB_Data items that can update an item, remove
 * duplicates and list utilization strings.
 */
using HDFrame.Data;
using System.Collections.Generic;

namespace EVNODOR.Contracts
{
    public interface IHSCB_Collection<HSCB_Item> : INotifyCollectionChangedPropertyChanged, IDataXMLValues
        where HSCB_Item : IHSCB_Data
    {
        void Update(IHSCB_Data item);
        List<string> StrUtilization { get; }
        void RemoveDuplicates();
    }
}
