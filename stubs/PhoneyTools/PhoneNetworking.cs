// Replacement for AgiliTrain.PhoneyTools' PhoneNetworking, which no registry here serves:
// written from its callers in src/, compiled into the app.
using System;
using System.Threading;
using System.Windows;
using Microsoft.Phone.Net.NetworkInformation;

namespace AgiliTrain.PhoneyTools.Net
{
    public static class PhoneNetworking
    {
        public enum NetworkType
        {
            NONE,
            UNKNOWN,
            WIFI,
            MOBILE_BROADBAND
        }

        /// <summary>
        /// Reads the phone's network type away from the UI thread, since the phone's call blocks.
        /// </summary>
        /// <param name="callback">Receives the network type.</param>
        /// <param name="callbackOnUiThread">true to call back on the UI thread.</param>
        public static void GetNetworkTypeAsync(Action<NetworkType> callback, bool callbackOnUiThread)
        {
            ThreadPool.QueueUserWorkItem(state =>
            {
                NetworkType network;
                switch (NetworkInterface.NetworkInterfaceType)
                {
                    case NetworkInterfaceType.None:
                        network = NetworkType.NONE;
                        break;
                    case NetworkInterfaceType.Wireless80211:
                        network = NetworkType.WIFI;
                        break;
                    case NetworkInterfaceType.MobileBroadbandGsm:
                    case NetworkInterfaceType.MobileBroadbandCdma:
                        network = NetworkType.MOBILE_BROADBAND;
                        break;
                    default:
                        network = NetworkType.UNKNOWN;
                        break;
                }

                if (callbackOnUiThread)
                {
                    Deployment.Current.Dispatcher.BeginInvoke(() => callback(network));
                }
                else
                {
                    callback(network);
                }
            });
        }
    }
}
