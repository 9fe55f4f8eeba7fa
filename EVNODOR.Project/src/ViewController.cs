using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using HDFrame.Common;
using EVNODOR.Contracts;
using IViewController = EVNODOR.Contracts.IViewController;

namespace EVNODOR.Project
{
    /// <summary>
    /// Applikation view controller: holds the position being edited and passes every change of it
    /// on to the attached views and to its own PropertyChanged listeners. A new model is announced
    /// as "IModel".
    /// </summary>
    class ViewController : IViewController
    {
        private readonly List<IView> views = new List<IView>();
        private IModel model;
        private bool enabled = true;

        public ViewController()
        {
            Model = new Position();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string Name { get { return this.GetType().FullName; } }

        public IModel Model
        {
            get { return model; }
            set
            {
                if (model == value) return;
                if (model is INotifyPropertyChanged oldModel) oldModel.PropertyChanged -= ModelPropertyChanged;
                model = value;
                if (model is INotifyPropertyChanged newModel) newModel.PropertyChanged += ModelPropertyChanged;
                ModelPropertyChanged(this, new PropertyChangedEventArgs("IModel"));
            }
        }

        /// <summary>
        /// While disabled, no change reaches the views or the listeners; enabling again does not
        /// repeat them (see <see cref="Refresh"/>).
        /// </summary>
        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }

        public void Attach(IView view)
        {
            if (view != null && !views.Contains(view)) views.Add(view);
        }

        public void Detach(IView view)
        {
            views.Remove(view);
        }

        /// <summary>
        /// Announces the current model again, as if it were new.
        /// </summary>
        public void Refresh()
        {
            ModelPropertyChanged(this, new PropertyChangedEventArgs("IModel"));
        }

        /// <summary>
        /// Starts again with a new, empty position.
        /// </summary>
        public void Clear()
        {
            Model = new Position();
        }

        public void ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (!Enabled) return;
            foreach (var view in views.ToList()) view.ModelPropertyChanged(sender, e);
            PropertyChanged?.Invoke(this, e);
        }

        public void OnApplicationServiceLoadFinished(IApplicationService sender)
        {
        }

        public void Dispose()
        {
            views.Clear();
        }
    }
}
