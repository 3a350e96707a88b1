// Stand-in for AndroidX.Core.App (NotificationCompat, NotificationManagerCompat): the builder
// keeps the title, text and tap intent; notifications are enabled.
using Android.App;
using Android.Content;

namespace AndroidX.Core.App
{
    public class NotificationCompat
    {
        public class Style { }

        public class BigTextStyle : Style
        {
            public BigTextStyle BigText(string cs) => this;
        }

        public class Builder
        {
            readonly Notification notification = new();

            public Builder(Context context, string channelId) { }

            /// <summary>
            /// These five setters drop their value, unlike AndroidX.
            /// </summary>
            public Builder SetSmallIcon(int icon) => this;
            public Builder SetAutoCancel(bool autoCancel) => this;
            public Builder SetStyle(Style style) => this;
            public Builder SetLargeIcon(Android.Graphics.Bitmap icon) => this;
            public Builder SetSound(Android.Net.Uri sound) => this;
            /// <summary>
            /// Every call returns the same Notification; AndroidX builds a new one each time.
            /// </summary>
            public Notification Build() => notification;

            public Builder SetContentTitle(string title)
            {
                notification.Title = title;
                return this;
            }

            public Builder SetContentText(string text)
            {
                notification.Text = text;
                return this;
            }

            public Builder SetContentIntent(PendingIntent intent)
            {
                notification.ContentIntent = intent;
                return this;
            }
        }
    }

    public class NotificationManagerCompat
    {
        public static NotificationManagerCompat From(Context context) => new();

        public bool AreNotificationsEnabled() => true;
    }
}
