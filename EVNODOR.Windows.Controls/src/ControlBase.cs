/*
 * Base user control that creates its own view model of the given type and keeps event
 * subscriptions in step with it. Replacing the view model unhooks PropertyChanged and Update from
 * the old instance and hooks them on the new one. DataContext is set here only once the control is
 * loaded.
 */
using System;
using System.Windows.Controls;
using System.ComponentModel;
using EVNODOR.Windows.Commands;
using EVNODOR.ViewModel;
using HDFrame.WPF.Controlls;

namespace EVNODOR.Windows.Controls
{
    public class ControlBase<ViewModelType> : UserControl where ViewModelType : ViewModelBase, new()
    {
        ViewModelType m_viewModel = null;

        public ControlBase()
        {
            this.ViewModel = new ViewModelType();
        }

        /// <summary>
        /// 页面的视图模型数据对象。
        /// </summary>
        protected virtual ViewModelType ViewModel
        {
            get => m_viewModel;
            set
            {
                // Unhooking the old instance stops a replaced view model from still calling into
                // this control.
                if(this.ViewModel != null)
                {
                    this.ViewModel.PropertyChanged -= this.OnPropertyChanged;
                    this.ViewModel.Update -= this.OnUpdate;
                }
                m_viewModel = value;
                if (this.ViewModel != null)
                {
                    this.ViewModel.PropertyChanged += this.OnPropertyChanged;
                    this.ViewModel.Update += this.OnUpdate;
                }
                if (this.IsLoaded) this.DataContext = value;
            }
        }

        /// <summary>
        /// Empty hooks for derived controls to override; the view model's events are routed here.
        /// </summary>
        protected virtual void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }
        /// <summary>
        /// 视图模型的显示更新。
        /// </summary>
        /// <param name="sender">视图模型。</param>
        /// <param name="e">事件参数。</param>
        protected virtual void OnUpdate(object sender, EventArgs e)
        {
        }
    }
}
