// Stand-in for the OneSignal push notification SDK: keeps its settings and receives nothing.
public class OneSignal
{
    public delegate void NotificationOpened(OSNotificationOpenedResult result);

    public enum OSInFocusDisplayOption { Notification }

    public static OSInFocusDisplayOption inFocusDisplayType { get; set; }

    public static UnityBuilder StartInit(string appID, string googleProjectNumber = null)
    {
        return new UnityBuilder(appID);
    }

    public class UnityBuilder
    {
        readonly string appID;
        NotificationOpened notificationOpened;

        internal UnityBuilder(string appID) { this.appID = appID; }

        public UnityBuilder HandleNotificationOpened(NotificationOpened inNotificationOpenedDelegate)
        {
            notificationOpened = inNotificationOpenedDelegate;
            return this;
        }

        /// <summary>
        /// EndInit does nothing in this stub, whereas OneSignal's EndInit starts the SDK with the
        /// builder's settings.
        /// </summary>
        public void EndInit() { }
    }
}

public class OSNotificationOpenedResult { }
