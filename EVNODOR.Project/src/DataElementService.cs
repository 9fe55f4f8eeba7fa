using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using HDFrame.Common;
using HDFrame.Data;
using EVNODOR.Contracts;
using IViewController = EVNODOR.Contracts.IViewController;

namespace EVNODOR.Project
{
    /// <summary>
    /// Keeps the applied positions of the project in an <see cref="EVNODORData"/> tree. A position
    /// is stored as a copy, and selecting one hands a copy of it to the view controller, so that
    /// editing changes nothing stored until it is applied again.
    /// </summary>
    class DataElementService : IDataElementService
    {
        private readonly EVNODORData root = new EVNODORData();
        private IViewController viewController;

        public DataElementService()
        {
            root.PropertyChanged += Root_PropertyChanged;
        }

        public string Name { get { return this.GetType().FullName; } }

        public StructureData Root { get { return root; } }

        public DataElement SelectedElement
        {
            get { return root.SelectedElement; }
            set { root.SelectedElement = value; }
        }

        /// <summary>
        /// True when the project holds an element with the same text.
        /// </summary>
        public bool Constains(DataElement element)
        {
            return GetCurrentComponentElement(element) != null;
        }

        public StructureElement GetCurrentComponentElement(DataElement element)
        {
            var text = (element as StructureElement)?.Text;
            return root.RootComponent.List.FirstOrDefault(e => e.Text == text);
        }

        public void Add(StructureElement element)
        {
            var copy = Copy(element);
            root.RootComponent.List.Add(copy);
            root.SelectedElement = copy;
        }

        public void ReplaceDataElement(StructureElement oldElement, StructureElement newElement)
        {
            var index = root.RootComponent.List.IndexOf(oldElement);
            if (index < 0)
            {
                Add(newElement);
                return;
            }
            var copy = Copy(newElement);
            root.RootComponent.List[index] = copy;
            root.SelectedElement = copy;
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Positions", root.RootComponent.List.OfType<StructurePosition>().Select(p => root.GetDataXML(p)).ToArray());
        }

        public void OnApplicationServiceLoadFinished(IApplicationService sender)
        {
            viewController = sender.GetService<IViewController>();
        }

        public void Dispose()
        {
            root.PropertyChanged -= Root_PropertyChanged;
        }

        private static StructureElement Copy(StructureElement element)
        {
            return element is StructurePosition position ? (StructureElement)position.Clone() : element;
        }

        /// <summary>
        /// A newly selected position becomes the model of the view controller.
        /// </summary>
        private void Root_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(StructureData.SelectedElement) && viewController != null
                && root.SelectedElement is StructurePosition position && position is IModel)
                viewController.Model = (IModel)position.Clone();
        }
    }
}
