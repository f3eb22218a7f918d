/*
 * Routed event arguments that add a public ErrorException field, so an exception can travel with
 * the event.
 */
using System;
using System.Windows;

namespace TransferUI.Controls
{
    public class GifImageExceptionRoutedEventArgs : RoutedEventArgs
    {
        public Exception ErrorException;
        public GifImageExceptionRoutedEventArgs(RoutedEvent routedEvent, Object source)
            : base(routedEvent, source)
        {
        }
    }
}
