// Stand-in for Telerik's pivot core library (Telerik.Pivot.Core), written from the project's callers:
// the data provider a RadPivotGrid reads its items from.
using System.Collections;
using System.ComponentModel;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Pivot.Core")]

namespace Telerik.Pivot.Core
{
    /// <summary>A source of pivot data; PropertyChanged tells the pivot grid to refresh.</summary>
    public interface IDataProvider : INotifyPropertyChanged
    {
    }

    /// <summary>Provides the items of an in-memory collection (ItemsSource) to a pivot grid.</summary>
    public class LocalDataSourceProvider : IDataProvider
    {
        private IEnumerable itemsSource;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>The items; setting it raises PropertyChanged("ItemsSource").</summary>
        public IEnumerable ItemsSource
        {
            get { return this.itemsSource; }
            set
            {
                this.itemsSource = value;
                PropertyChangedEventHandler handler = this.PropertyChanged;
                if (handler != null)
                    handler(this, new PropertyChangedEventArgs("ItemsSource"));
            }
        }
    }
}
