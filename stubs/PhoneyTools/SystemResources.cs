// Replacement for AgiliTrain.PhoneyTools' SystemResources, which no registry here serves:
// written from its callers in src/, compiled into the app.
using System.Windows;

namespace AgiliTrain.PhoneyTools
{
    public static class SystemResources
    {
        public static class PhoneTheme
        {
            /// <summary>
            /// Whether the phone is set to the light theme, read from the application's resources.
            /// </summary>
            public static bool IsLightTheme
            {
                get
                {
                    return (Visibility)Application.Current.Resources["PhoneLightThemeVisibility"] == Visibility.Visible;
                }
            }
        }
    }
}
