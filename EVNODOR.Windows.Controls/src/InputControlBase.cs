/*
 * Extends ControlBase so the view model also receives the control's Loaded and Unloaded events and
 * culture-change notifications. On load, a view model already supplied through DataContext
 * replaces the control's own; otherwise the own one becomes the DataContext. On unload the culture
 * subscription is removed and DataContext is cleared.
 */
using System;
using System.Windows.Controls;
using EVNODOR.Windows.Commands;
using EVNODOR.ViewModel;
using HDFrame.WPF.Controlls;
using System.Windows;
using System.Globalization;

namespace EVNODOR.Windows.Controls
{
    /// <summary>
    /// 输入数据的页面，绑定视图模型。Loaded事件启动验证流程。
    /// </summary>
    /// <typeparam name="ViewModelType">视图模型类类型。</typeparam>
    public class InputControlBase<ViewModelType> : ControlBase<ViewModelType> where ViewModelType : ViewModelBase, new()
    {
        bool m_cultureChangedAttached = false;
        /// <summary>
        /// 输入数据的页面，绑定视图模型。Loaded事件启动验证流程。
        /// </summary>
        public InputControlBase() : base()
        {
            this.Loaded += this.OnLoaded;
            this.Unloaded += this.OnUnLoaded;
        }

        /// <summary>
        /// 页面的视图模型数据对象。
        /// </summary>
        protected override ViewModelType ViewModel
        {
            get => base.ViewModel;
            // ControlBase's constructor assigns ViewModel through this override, so the view
            // model's Loaded handler is attached before the one added in this class's constructor
            // and runs first. If the control is already loaded, OnLoaded is called directly
            // because the event will not fire again.
            set
            {
                if (this.ViewModel != null)
                {
                    this.Loaded -= this.ViewModel.OnLoaded;
                    this.Unloaded -= this.ViewModel.OnUnLoaded;
                }
                base.ViewModel = value;
                if (this.ViewModel != null)
                {
                    this.Loaded += this.ViewModel.OnLoaded;
                    this.Unloaded += this.ViewModel.OnUnLoaded;
                    if(this.IsLoaded) this.ViewModel.OnLoaded(this, new RoutedEventArgs());
                }
            }
        }

        /// <summary>
        /// 视图模型的显示更新。
        /// </summary>
        /// <param name="sender">视图模型。</param>
        /// <param name="e">事件参数。</param>
        protected override void OnUpdate(object sender, EventArgs e)
        {
            // Clearing and then resetting DataContext makes every binding re-read from the view
            // model even though it is the same object.
            this.DataContext = null;
            this.DataContext = this.ViewModel;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (this.DataContext is ViewModelType && !ReferenceEquals(this.DataContext, this.ViewModel))
                this.ViewModel = (ViewModelType)this.DataContext;
            else
                this.DataContext = this.ViewModel;
            // The flag stops the static command event from getting a second subscription when
            // Loaded fires again without an Unloaded in between.
            if(!m_cultureChangedAttached)
            {
                CommandProvider.cmdCultureChange.Executed += OnCultureChanged;
                m_cultureChangedAttached = true;
            }
        }

        private void OnUnLoaded(object sender, RoutedEventArgs e)
        {
            if (m_cultureChangedAttached)
            {
                CommandProvider.cmdCultureChange.Executed -= OnCultureChanged;
                m_cultureChangedAttached = false;
            }
            this.DataContext = null;
        }
        private void OnCultureChanged(object sender, CultureInfo newCulture, CultureInfo oldCulture)
        {
            this.ViewModel.OnCultureChanged(sender, newCulture, oldCulture);
        }
    }
}
