// Replacement for AgiliTrain.PhoneyTools' FadingMessage, which no registry here serves:
// written from its callers in src/, compiled into the app.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Threading;

namespace AgiliTrain.PhoneyTools
{
    /// <summary>
    /// A short notice shown over the current page, taken away again after a while.
    /// </summary>
    public static class FadingMessage
    {
        public static void Show(string message, int milliseconds)
        {
            var resources = Application.Current.Resources;
            var popup = new Popup
            {
                VerticalOffset = Application.Current.Host.Content.ActualHeight / 3,
                Child = new Border
                {
                    Width = Application.Current.Host.Content.ActualWidth,
                    Padding = new Thickness(24),
                    Background = (Brush)resources["PhoneChromeBrush"],
                    Child = new TextBlock
                    {
                        Text = message,
                        TextWrapping = TextWrapping.Wrap,
                        Foreground = (Brush)resources["PhoneForegroundBrush"]
                    }
                }
            };

            var timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(milliseconds) };
            timer.Tick += (sender, e) =>
            {
                timer.Stop();
                popup.IsOpen = false;
            };

            popup.IsOpen = true;
            timer.Start();
        }
    }
}
