/*
 * Tracks whether the device has a usable data connection and what kind of network it is on,
 * keeping the latest values in CurrentConnectionState and CurrentNetworkType. Initialise reads the
 * starting values from the ConnectivityManager's active network and registers for
 * connectivity-change broadcasts. Each broadcast recomputes both values and logs any change, but
 * DataConnectionChanged is raised only when the connection state itself changes. Only one
 * subscriber is kept, because RegisterConnectionChange replaces any earlier handler.
 * Dispose(Context) unregisters the receiver and clears the handler.
 */
using System;
using Android.Content;
using Android.Net;
using VELVATRO.DTO.SmartSCAN;
using Microsoft.AppCenter.Crashes;

namespace SmartSCAN
{
    /// <summary>
    /// Tracks Android data connection changes.: Use 
    /// public: CurrentConnectionState readonly
    /// public: CurrentNetworkType readonly
    /// </summary>
    public class NetworkStateReceiver : BroadcastReceiver
    {
        /// <summary>
        /// This flag keeps Dispose from calling UnregisterReceiver on a receiver that Initialise
        /// never registered, a call Android rejects with an exception.
        /// </summary>
        private bool _isRegistered;
        public static NetworkStateReceiver Instance { get; } = new NetworkStateReceiver();

        public class NetworkchangedEvent
        {
            public SSMessageInfo msg { get; set; }
            public String Description { get; set; }
            public long UniqueId { get; set; }
        }

        /// <summary>
        /// IsNotAvailable covers both "no active network" and "active but unavailable".
        /// NotConnected means a network is available but not connected.
        /// </summary>
        public enum ConnectionState
        {
            IsNotAvailable,
            NotConnected,
            Connected
        }

        public delegate void DataConnectionChangedDelegate(ConnectionState state);
        public event DataConnectionChangedDelegate DataConnectionChanged;

        /// <summary>
        /// Before Initialise runs, this holds IsNotAvailable, the enum's first member.
        /// </summary>
        public ConnectionState CurrentConnectionState { get; private set; }

        /// <summary>
        /// For example, a Wi-Fi connection gives "Network:WIFI - Status:Connected".
        /// </summary>
        public string CurrentStateDescription
        {
            get
            {
                if (CurrentConnectionState == ConnectionState.IsNotAvailable)
                    return "No Available Network";
                return $"Network:{CurrentNetworkType} - Status:{CurrentConnectionState.ToString()}";
            }
        }

        /// <summary>
        /// The default branch is reached only by a value cast from outside the declared members.
        /// </summary>
        public static String StateDescription(ConnectionState state)
        {
            switch (state)
            {
                case ConnectionState.Connected:
                    return "IS CONNECTED";
                case ConnectionState.IsNotAvailable:
                    return "IS NOT AVAILABLE";
                case ConnectionState.NotConnected:
                    return "IS NOT CONNECTED";
                default:
                    return "IS UNKNOWN";
            }
        }

        /// <summary>
        /// The value is empty until Initialise runs, and also whenever there is no active network.
        /// </summary>
        public string CurrentNetworkType { get; private set; } = "";

        public NetworkStateReceiver()
        {
        }

        public void Initialise(Context ctx)
        {
            var connectivityManager = (ConnectivityManager)ctx.GetSystemService(Context.ConnectivityService);
            CurrentConnectionState = NewConnectionState(connectivityManager);
            CurrentNetworkType = NewNetworkTypeName(connectivityManager);
            // Both values are read before registering, so the first broadcast is compared against
            // real starting values.
            ctx.RegisterReceiver(this, new IntentFilter(ConnectivityManager.ConnectivityAction));
            _isRegistered = true;
        }

        // Register to use this
        public void RegisterConnectionChange(DataConnectionChangedDelegate e)
        {
            // The event is cleared before adding, so calling this twice with different delegates
            // leaves only the second one subscribed.
            DataConnectionChanged = null;
            DataConnectionChanged += e;
        }

        public void UnregisterConnectionChange()
        {
            DataConnectionChanged = null;
        }

        ConnectionState NewConnectionState(ConnectivityManager cm)
        {
            // Each call queries the active network afresh, and the using block disposes the Java
            // wrapper once it has been read.
            using (var activeNetwork = cm.ActiveNetworkInfo)
            {
                if (activeNetwork == null)
                    return ConnectionState.IsNotAvailable;

                // Availability is checked before connectivity, so a network that exists but is
                // unavailable reports IsNotAvailable rather than NotConnected.
                if (!activeNetwork.IsAvailable)
                    return ConnectionState.IsNotAvailable;

                if (!activeNetwork.IsConnected)
                    return ConnectionState.NotConnected;

                return ConnectionState.Connected;
            }
        }

        string NewNetworkTypeName(ConnectivityManager cm)
        {
            using (var activeNetwork = cm.ActiveNetworkInfo)
            {
                // TypeName is the platform's label, such as "WIFI" or "MOBILE".
                if (activeNetwork != null)
                    return activeNetwork.TypeName;
                return String.Empty;
            }
        }

        // pass app context, not activity
        public void Dispose(Context ctx)
        {
            // The context must be the one Initialise registered with.
            if (_isRegistered)
                ctx.UnregisterReceiver(this);
            base.Dispose();
            DataConnectionChanged = null;
        }

        public override void OnReceive(Context context, Intent intent)
        {
            try
            {
                // Broadcasts without extras are ignored and leave both values unchanged.
                if (intent == null || intent.Extras == null)
                    return;

                using (var connectivityManager = (ConnectivityManager)context.GetSystemService(Context.ConnectivityService))
                {
                    // Check Connection State Changes
                    ConnectionState newState = NewConnectionState(connectivityManager);
                    // A move from Wi-Fi to mobile that stays Connected updates only
                    // CurrentNetworkType below and raises no event.
                    if (this.CurrentConnectionState != newState)
                    {
                        DebugLogWriter.Instance.WriteNetworkLog($"Connection State Changed. From:{CurrentConnectionState} To:{newState}");

                        CurrentConnectionState = newState;
                        // The state is stored before the event fires, so handlers that read
                        // CurrentConnectionState see the new value.
                        DataConnectionChanged?.Invoke(this.CurrentConnectionState);
                    }

                    // Check Network Type Change
                    var newNetworkType = NewNetworkTypeName(connectivityManager);
                    if (CurrentNetworkType != newNetworkType)
                    {
                        DebugLogWriter.Instance.WriteNetworkLog("Network Type. From:" + CurrentNetworkType + " To:" + newNetworkType);
                        CurrentNetworkType = newNetworkType;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are only reported to App Center; none escapes the receiver.
                var dictionary = HelperFunctions.AppCenterBasics("NetworkStateReceiver.OnReceive");

                Crashes.TrackError(ex, dictionary);
            }
        }
    }
}
