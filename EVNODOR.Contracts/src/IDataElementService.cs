/*
 * A service over a tree of structure elements rooted at Root. It adds elements, replaces one with
 * another, checks membership through Constains and maps a data element to its component element.
 * It also handles element selection and serialization.
 */
using System.Runtime.Serialization;
using HDFrame.Data;

namespace EVNODOR.Contracts
{
    public interface IDataElementService : IService, IDataSelectedElementHandling, ISerializable
    {
        void ReplaceDataElement(StructureElement oldElement, StructureElement newElement);
        void Add(StructureElement element);
        bool Constains(DataElement element);
        StructureElement GetCurrentComponentElement(DataElement element);
        StructureData Root { get; }
    }
}
