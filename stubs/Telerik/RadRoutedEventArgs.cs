// Stand-in for Telerik's WPF control library, written from the project's callers: the routed event
// arguments Telerik's controls raise.
using System;
using System.Windows;

namespace Telerik.Windows
{
    /// <summary>Routed event arguments of the Telerik controls.</summary>
    public class RadRoutedEventArgs : RoutedEventArgs
    {
        public RadRoutedEventArgs() { }
        public RadRoutedEventArgs(RoutedEvent routedEvent) : base(routedEvent) { }
        public RadRoutedEventArgs(RoutedEvent routedEvent, object source) : base(routedEvent, source) { }

        protected override void InvokeEventHandler(Delegate genericHandler, object genericTarget)
        {
            EventHandler<RadRoutedEventArgs> handler = genericHandler as EventHandler<RadRoutedEventArgs>;
            if (handler != null)
                handler(genericTarget, this);
            else
                base.InvokeEventHandler(genericHandler, genericTarget);
        }
    }
}
