// Stand-in for the vendor's HDFrame framework (project data tree and its XML file), written from its callers.
// The file holds the project and one element per position with the position's own GetXMLValues.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using System.Text;
using System.Xml;

namespace HDFrame
{
    /// <summary>The project's header data: project number, builder lines and address lines.</summary>
    public interface IStructureProject
    {
        string PrNr { get; }
        string get_BP(byte index);
        string get_Adr(byte index);
    }
}

namespace HDFrame.Data
{
    public interface IDataXMLValues
    {
        string GetXMLValues();
        void SetXMLValues(XmlNode xmlNode);
    }

    /// <summary>Something that knows the selected element of a data tree.</summary>
    public interface IDataSelectedElementHandling
    {
        DataElement SelectedElement { get; set; }
    }

    public interface INotifyCollectionChangedPropertyChanged : System.Collections.Specialized.INotifyCollectionChanged, INotifyPropertyChanged
    {
    }

    [Serializable]
    public abstract class DataElement
    {
    }

    [Serializable]
    public class StructureElement : DataElement
    {
        public string Text { get; set; } = string.Empty;
    }

    /// <summary>A position of the data tree; its data is written and read through its own XML values.</summary>
    [Serializable]
    public abstract class StructurePosition : StructureElement, ICloneable, IDataXMLValues
    {
        public abstract string GetXMLValues();
        public abstract void SetXMLValues(XmlNode xmlNode);

        /// <summary>A deep copy: the position and everything it holds, passed through the classes' own
        /// serialization members (GetObjectData and the serialization constructor) where they have them.</summary>
        public object Clone()
        {
            return Copy(this, new Dictionary<object, object>(ReferenceEqualityComparer.Instance));
        }

        private static object Copy(object value, Dictionary<object, object> copies)
        {
            if (value == null) return null;
            var type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || value is string || value is decimal || value is DateTime || type.IsPointer) return value;
            if (copies.TryGetValue(value, out var done)) return done;
            if (value is Array array)
            {
                var arrayCopy = (Array)array.Clone();
                copies[value] = arrayCopy;
                if (!type.GetElementType().IsPrimitive)
                    for (int i = 0; i < array.Length; i++) arrayCopy.SetValue(Copy(array.GetValue(i), copies), i);
                return arrayCopy;
            }
            if (!type.IsSerializable) return value;
            var context = new StreamingContext(StreamingContextStates.Clone);
            var getObjectData = type.GetMethod("GetObjectData", new[] { typeof(SerializationInfo), typeof(StreamingContext) });
            var constructor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(SerializationInfo), typeof(StreamingContext) }, null);
            object copy;
            if (getObjectData != null && constructor != null)
            {
                var info = new SerializationInfo(type, new FormatterConverter());
                getObjectData.Invoke(value, new object[] { info, context });
                var infoCopy = new SerializationInfo(type, new FormatterConverter());
                foreach (var entry in info) infoCopy.AddValue(entry.Name, Copy(entry.Value, copies), entry.ObjectType);
                copy = constructor.Invoke(new object[] { infoCopy, context });
                (copy as IDeserializationCallback)?.OnDeserialization(null);
            }
            else
            {
                copy = RuntimeHelpers.GetUninitializedObject(type);
                copies[value] = copy;
                for (var t = type; t != null; t = t.BaseType)
                    foreach (var field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!field.IsNotSerialized) field.SetValue(copy, Copy(field.GetValue(value), copies));
            }
            copies[value] = copy;
            return copy;
        }
    }

    public class StructureCollection : ObservableCollection<StructureElement>
    {
    }

    public class StructureComponent : StructureElement
    {
        public StructureCollection List { get; } = new StructureCollection();
    }

    [Serializable]
    public class StructureProject : IStructureProject
    {
        public string PrNr { get; set; } = string.Empty;
        public string[] BP { get; } = new string[5];
        public string[] Adr { get; } = new string[5];
        public string get_BP(byte index) => index < BP.Length ? BP[index] ?? string.Empty : string.Empty;
        public string get_Adr(byte index) => index < Adr.Length ? Adr[index] ?? string.Empty : string.Empty;
    }

    /// <summary>The data tree of a project file: its positions, the selected one, and whether it changed since the last save or load.</summary>
    public class StructureData : INotifyPropertyChanged
    {
        private const string PositionTag = "Position";
        private readonly Assembly assembly;
        private DataElement selectedElement;
        private bool changed;

        public StructureData(Assembly assembly, string name)
        {
            this.assembly = assembly;
            Name = name;
            RootComponent.List.CollectionChanged += (s, e) => Changed = true;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string Name { get; }
        public string DefaultFileExtension { get; set; }
        public StructureComponent RootComponent { get; } = new StructureComponent();
        public StructureProject Project { get; private set; } = new StructureProject();

        public bool Changed
        {
            get { return changed; }
            set { if (changed != value) { changed = value; OnPropertyChanged(nameof(Changed)); } }
        }

        public DataElement SelectedElement
        {
            get { return selectedElement; }
            set { if (selectedElement != value) { selectedElement = value; OnPropertyChanged(nameof(SelectedElement)); } }
        }

        public void Clear()
        {
            SelectedElement = null;
            RootComponent.List.Clear();
            Project = new StructureProject();
            Changed = false;
        }

        public void Save(string fileName)
        {
            var sb = new StringBuilder();
            sb.Append("<" + RootName + " PrNr=\"" + SecurityElement.Escape(Project.PrNr) + "\">");
            for (int i = 0; i < Project.BP.Length; i++) sb.Append(XML.ValueString("BP" + i, Project.get_BP((byte)i)));
            for (int i = 0; i < Project.Adr.Length; i++) sb.Append(XML.ValueString("Adr" + i, Project.get_Adr((byte)i)));
            foreach (var element in RootComponent.List)
                if (element is StructurePosition position) sb.Append(GetDataXML(position));
            sb.Append("</" + RootName + ">");
            var doc = new XmlDocument();
            doc.LoadXml(sb.ToString());
            doc.Save(fileName);
            Changed = false;
        }

        public void Load(string fileName)
        {
            var doc = new XmlDocument();
            doc.Load(fileName);
            Clear();
            var root = doc.DocumentElement;
            Project.PrNr = root.GetAttribute("PrNr");
            for (int i = 0; i < Project.BP.Length; i++) Project.BP[i] = XML.GetAttributes(root.SelectSingleNode("BP" + i), "value", string.Empty);
            for (int i = 0; i < Project.Adr.Length; i++) Project.Adr[i] = XML.GetAttributes(root.SelectSingleNode("Adr" + i), "value", string.Empty);
            foreach (XmlElement node in root.SelectNodes(PositionTag))
            {
                var type = assembly.GetType(node.GetAttribute("type"), true);
                var position = (StructurePosition)Activator.CreateInstance(type, true);
                position.SetXMLValues(node);
                position.Text = node.GetAttribute("Text");
                RootComponent.List.Add(position);
            }
            if (RootComponent.List.Count > 0) SelectedElement = RootComponent.List[0];
            Changed = false;
        }

        /// <summary>Loads a restoration copy: the data is not saved to any file yet, so it counts as changed.</summary>
        public void LoadRestoration(string fileName)
        {
            Load(fileName);
            Changed = true;
        }

        /// <summary>The XML of one position as it stands in the file.</summary>
        public string GetDataXML(object model)
        {
            var values = model as IDataXMLValues;
            if (values == null) return string.Empty;
            var text = (model as StructureElement)?.Text ?? string.Empty;
            return "<" + PositionTag + " type=\"" + model.GetType().FullName + "\" Text=\"" + SecurityElement.Escape(text) + "\">" + values.GetXMLValues() + "</" + PositionTag + ">";
        }

        private string RootName => string.IsNullOrEmpty(DefaultFileExtension) ? "Project" : DefaultFileExtension;

        private void OnPropertyChanged(string name) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
    }
}
