// Stand-in for Android's Instrumentation: how the system creates the application and the
// activities and hands them intents, each on the app's main thread; a host and tests start the
// app through it and use its main-thread calls.
using Android.Content;
using Android.OS;
using Microsoft.Maui;

namespace Android.App
{
    public static class Instrumentation
    {
        public static void CallApplicationOnCreate(Application app) => RunOnMainSync(app.OnCreate);

        public static void CallActivityOnCreate(Activity activity, Bundle icicle) => RunOnMainSync(() => activity.PerformCreate(icicle));

        public static void CallActivityOnNewIntent(Activity activity, Intent intent) => RunOnMainSync(() => activity.PerformNewIntent(intent));

        /// <summary>Runs the action on the main thread and waits for it; its exception is thrown here.</summary>
        public static void RunOnMainSync(Action action) => MainLoop.Instance.Run(() => { action(); return 0; });

        public static T RunOnMainSync<T>(Func<T> func) => MainLoop.Instance.Run(func);

        /// <summary>
        /// Waits until the main thread has had nothing to do for quietMs; false if that did not
        /// happen within timeoutMs.
        /// </summary>
        public static bool WaitForIdleSync(int quietMs = 250, int timeoutMs = 30000) => MainLoop.Instance.WaitIdle(quietMs, timeoutMs);
    }
}
