/*
 * Receives Firebase Cloud Messaging events on Android and turns data messages into local
 * notifications. OnNewToken saves each new registration token in MAUI Preferences.
 * OnMessageReceived reads the data map, records MailID in NotificationClass.Id, sets the
 * extractsound field from the Sound key, and passes body, message and the whole map to
 * SendNotification. SendNotification stores IsSwarm, builds a PendingIntent that reopens
 * MainActivity with the data as extras, and posts the notification on one of two channels: one
 * with the bundled raw sound, one without it. The extractsound field carries state from
 * OnMessageReceived into SendNotification and is reset after a sound notification.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Util;
using Android.Views;

using Firebase.Messaging;
using AndroidX.Core.App;
using System.Linq;
using fentaTo;

namespace rentaLix.Droid.NotificationHendler
{
    [Service(Exported = false), IntentFilter(new[] { "com.google.firebase.MESSAGING_EVENT" })]
    public class NotificationTokenService : FirebaseMessagingService
    {

        // Channel id for notifications that use the bundled sound. Android fixes a channel's sound
        // when the channel is first created, so a different sound needs a different id.
        static readonly string CHANNEL_ID = "location_notification";
        // Channel id for notifications posted without the bundled sound.
        static readonly string SMS_CHANNEL_ID = "sms_notification";
        const string TAG = "MyFirebaseIIDService";

        // Set by OnMessageReceived from the Sound key and read by SendNotification. It lives on
        // the service instance, so a message with no Sound key keeps the value an earlier message
        // left, while a sound notification resets it to false.
        bool extractsound;

        public override void OnNewToken(string token)
        {
            base.OnNewToken(token);
            // Persists the latest token under NotificationToken so it outlives the process; each
            // refresh overwrites the old value.
            Microsoft.Maui.Storage.Preferences.Set("NotificationToken", token);
            System.Console.WriteLine("TokenHehe = " + token);
        }

        public override void OnMessageReceived(RemoteMessage message)
        {
            try
            {
                // Takes the first value in the data map's enumeration order only to test that the
                // message carries data; an empty map yields null and the message is ignored.
                var resultMessage = message.Data.Values.ToList().FirstOrDefault();
                if (resultMessage != null)
                {
                    // Indexing throws KeyNotFoundException when MailID is absent, so such a
                    // message ends in the catch below and no notification is shown.
                    NotificationClass.Id = message.Data["MailID"].ToString();

                    Log.Debug(TAG, "From: " + message.From);
                    Log.Debug(TAG, "Notification Message Body: " + resultMessage);
                    // Only "1" turns the sound on and any other Sound value turns it off; a
                    // missing key leaves the field unchanged.
                    if (message.Data.ContainsKey("Sound"))
                    {
                        if (message.Data["Sound"].ToString() == "1")
                        {
                            extractsound = true;
                        }
                        else
                        {
                            extractsound = false;
                        }
                    }
                    if (message.Data.ContainsKey("MailID"))
                    {
                        // body and message must also be present; if either is missing the indexer
                        // throws and the catch swallows it.
                        SendNotification(message.Data["body"].ToString(), message.Data["message"].ToString(), message.Data);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Any failure while reading the message is written to the console, and the
                // exception does not leave OnMessageReceived.
                System.Console.WriteLine(ex.Message);
            }
        }

        void SendNotification(string messageBody, string isMessage, IDictionary<string, string> data)
        {
            try
            {
                // isMessage "1" sets IsSwarm to true; any other value, null included, sets it to
                // false, and this happens before the notification is built.
                if (isMessage == "1")
                    Microsoft.Maui.Storage.Preferences.Set("IsSwarm", true);
                else
                    Microsoft.Maui.Storage.Preferences.Set("IsSwarm", false);
                Android.Net.Uri alarmSoundUri = null;
                var intent = new Intent(this, typeof(MainActivity));
                // ClearTop together with SingleTop brings an existing MainActivity to the front
                // and hands it the new intent, instead of stacking another copy.
                intent.AddFlags(ActivityFlags.ClearTop);
                intent.AddFlags(ActivityFlags.SingleTop);
                // Copies every data entry as a string extra so the activity opened from the
                // notification can read the same keys.
                foreach (var key in data.Keys)
                {
                    var value = data[key];
                    intent.PutExtra(key, value);
                }
                // Android 12 and later require each PendingIntent to state whether it is mutable;
                // Immutable meets that rule. UpdateCurrent puts this message's extras into the
                // PendingIntent that Android keeps for the request code.
                var pendingIntent = PendingIntent.GetActivity(this, MainActivity.NotificationID, intent, PendingIntentFlags.Immutable | PendingIntentFlags.UpdateCurrent);
                // Resolves the drawable by name at run time; the same id is the small icon and is
                // decoded for the large icon.
                var notificationIcoID = Resources.GetIdentifier("bee_logo", "drawable", PackageName);
                string name = "General";
                {
                    if (extractsound)
                    {
                        // Reset at once, so the next message without a Sound key takes the path
                        // without the bundled sound.
                        extractsound = false;
                        NotificationManager notificationManager = (NotificationManager)GetSystemService(Context.NotificationService);
                        // The sound URI is built from the package name and the numeric id of the
                        // "buzzingbee" raw resource.
                        alarmSoundUri = Android.Net.Uri.Parse("android.resource://" + this.PackageName + "/" + Resources.GetIdentifier("buzzingbee", "raw", this.PackageName).ToString());
                        // Notification channels exist from Android 8.0 (O); below that, the else
                        // branch sets the sound on the builder.
                        if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
                        {
                            NotificationChannel channel = new NotificationChannel(CHANNEL_ID, name, NotificationImportance.High);
                            // When NotificationClass.IsMessage is true, the channel is created
                            // with no custom sound.
                            if (!NotificationClass.IsMessage)
                            {
                                // Sonification content with notification usage tells the system to
                                // play the sound as a notification alert.
                                Android.Media.AudioAttributes audioAttributes = new Android.Media.AudioAttributes.Builder()
                                     .SetContentType(Android.Media.AudioContentType.Sonification)
                                     .SetUsage(Android.Media.AudioUsageKind.Notification)
                                     .Build();
                                    channel.SetSound(alarmSoundUri, audioAttributes);
                            }
                            if (notificationManager != null)
                            {
                                // Creating a channel that already exists does not change its sound
                                // or importance, so only the settings from the first creation take
                                // effect.
                                notificationManager.CreateNotificationChannel(channel);
                            }
                            var notificationBuilde = new NotificationCompat.Builder(this, CHANNEL_ID)
                                .SetSmallIcon(notificationIcoID)
                                .SetContentTitle("Bee.Watch Alert")
                                .SetContentText(messageBody)
                                .SetAutoCancel(true)
                                .SetStyle(new NotificationCompat.BigTextStyle()
                                .BigText(messageBody))
                                .SetLargeIcon(BitmapFactory.DecodeResource(this.Resources, notificationIcoID))
                                .SetContentIntent(pendingIntent);
                            var notificationManage = NotificationManager.FromContext(this);
                            var rnd = new Random();
                            // Next(8999) returns 0 to 8998, so ids run from 1000 to 9998. A fresh
                            // id per message keeps earlier notifications visible; an equal id
                            // would replace the one already shown.
                            var notificationId = rnd.Next(8999) + 1000;
                            notificationManage.Notify(notificationId, notificationBuilde.Build());
                        }
                        else
                        {
                            var notificationBuilde = new NotificationCompat.Builder(this, CHANNEL_ID)
                             .SetSmallIcon(notificationIcoID)
                             .SetContentTitle("Bee.Watch Alert")
                             .SetContentText(messageBody)
                             .SetAutoCancel(true)
                             .SetStyle(new NotificationCompat.BigTextStyle()
                             .BigText(messageBody))
                             .SetLargeIcon(BitmapFactory.DecodeResource(this.Resources, notificationIcoID))
                             .SetSound(alarmSoundUri)
                             .SetContentIntent(pendingIntent);

                            var notificationManage = NotificationManager.FromContext(this);
                            var rnd = new Random();
                            var notificationId = rnd.Next(8999) + 1000;
                            notificationManage.Notify(notificationId, notificationBuilde.Build());
                        }
                    }
                    else
                    {
                        NotificationManager notificationManager = (NotificationManager)GetSystemService(Context.NotificationService);
                        // Channel without the custom sound, built on every message; High
                        // importance lets it appear as a heads-up alert.
                        NotificationChannel channel = new NotificationChannel(SMS_CHANNEL_ID, name, NotificationImportance.High);
                        if (notificationManager != null)
                        {
                            notificationManager.CreateNotificationChannel(channel);
                        }
                        {
                            var notificationBuilde = new NotificationCompat.Builder(this,SMS_CHANNEL_ID)
                              .SetSmallIcon(notificationIcoID)
                              .SetContentTitle("Bee.Watch Alert")
                              .SetContentText(messageBody)
                              .SetAutoCancel(true)
                              .SetStyle(new NotificationCompat.BigTextStyle()
                              .BigText(messageBody))
                              .SetLargeIcon(BitmapFactory.DecodeResource(this.Resources, notificationIcoID))
                              .SetContentIntent(pendingIntent);
                            var notificationManage = NotificationManager.FromContext(this);
                            var rnd = new Random();
                            var notificationId = rnd.Next(8999) + 1000;
                            notificationManage.Notify(notificationId, notificationBuilde.Build());
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {

                // Failures while building or posting are logged to the console and the
                // notification is skipped.
                System.Console.WriteLine(ex.Message);
            }
        }
    }
}
