// Stand-in for MAUI's Android host classes MauiApplication and MauiAppCompatActivity, and for
// the phone's main thread: one thread with a work queue that is MAUI's dispatcher, MainThread's
// and the SynchronizationContext that awaits on it continue on.
using System.Reflection;
using System.Runtime.ExceptionServices;
using Android.OS;
using Android.Runtime;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Hosting;

namespace Microsoft.Maui
{
    public abstract class MauiApplication : Android.App.Application, IPlatformApplication
    {
        protected MauiApplication(IntPtr handle, JniHandleOwnership ownership) { }

        public IServiceProvider Services { get; protected set; }
        public IApplication Application { get; protected set; }

        protected abstract MauiApp CreateMauiApp();

        public override void OnCreate()
        {
            // Installing Stubs.Essentials and handing out the Firebase token have no counterpart
            // in MAUI's own OnCreate.
            Stubs.Essentials.Install(GetType().Assembly);
            Services = CreateMauiApp().Services;
            IPlatformApplication.Current = this;
            Application = Services.GetRequiredService<IApplication>();
            Firebase.Messaging.FirebaseMessagingService.HandOutToken(GetType().Assembly);
            base.OnCreate();
        }
    }

    public class MauiAppCompatActivity : Android.App.Activity
    {
        /// <summary>The window the app created for this activity.</summary>
        public IWindow Window { get; private set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            var services = IPlatformApplication.Current.Services;
            var app = services.GetRequiredService<IApplication>();
            // Only the IWindow is made here; MAUI's activity also builds the page's Android views
            // and sets them as its content.
            Window = app.CreateWindow(new ActivationState(new MauiContext(services)));
            Window.Created();
            Window.Activated();
        }
    }

    sealed class MainLoop : SynchronizationContext, IDispatcherProvider, IDispatcher
    {
        static readonly Lazy<MainLoop> instance = new(() => new MainLoop());
        readonly Queue<Action> queue = new();
        readonly Thread thread;
        bool busy;
        long lastWork;

        internal static MainLoop Instance => instance.Value;

        MainLoop()
        {
            // Unlike Android's main thread, this one is a background thread, so it never keeps the
            // process alive.
            thread = new Thread(Loop) { IsBackground = true, Name = "main" };
            thread.Start();
            DispatcherProvider.SetCurrent(this);
            typeof(MainThread).GetMethod("SetCustomImplementation", BindingFlags.Static | BindingFlags.NonPublic)
                .Invoke(null, new object[] { (Func<bool>)(() => !IsDispatchRequired), (Action<Action>)Enqueue });
        }

        void Loop()
        {
            SetSynchronizationContext(this);
            while (true)
            {
                Action work;
                lock (queue)
                {
                    while (queue.Count == 0)
                        Monitor.Wait(queue);
                    work = queue.Dequeue();
                    busy = true;
                }
                try
                {
                    work();
                }
                catch (Exception e)
                {
                    // An exception is printed and the loop goes on; on Android an unhandled
                    // exception on the main thread ends the app.
                    Console.Error.WriteLine("[phone] unhandled exception on the main thread: " + e);
                }
                lock (queue)
                {
                    busy = false;
                    lastWork = Environment.TickCount64;
                }
            }
        }

        internal void Enqueue(Action work)
        {
            lock (queue)
            {
                queue.Enqueue(work);
                Monitor.Pulse(queue);
            }
        }

        internal T Run<T>(Func<T> func)
        {
            if (!IsDispatchRequired)
                return func();
            T result = default;
            ExceptionDispatchInfo error = null;
            using var done = new ManualResetEventSlim();
            Enqueue(() =>
            {
                try { result = func(); }
                catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); }
                finally { done.Set(); }
            });
            done.Wait();
            error?.Throw();
            return result;
        }

        internal bool WaitIdle(int quietMs, int timeoutMs)
        {
            var end = Environment.TickCount64 + timeoutMs;
            while (true)
            {
                lock (queue)
                    if (queue.Count == 0 && !busy && Environment.TickCount64 - lastWork >= quietMs)
                        return true;
                if (Environment.TickCount64 > end)
                    return false;
                Thread.Sleep(10);
            }
        }

        public override void Post(SendOrPostCallback d, object state) => Enqueue(() => d(state));

        public override void Send(SendOrPostCallback d, object state) => Run(() => { d(state); return 0; });

        public override SynchronizationContext CreateCopy() => this;

        public IDispatcher GetForCurrentThread() => this;

        public bool IsDispatchRequired => Thread.CurrentThread != thread;

        public bool Dispatch(Action action)
        {
            Enqueue(action);
            return true;
        }

        public bool DispatchDelayed(TimeSpan delay, Action action)
        {
            Task.Delay(delay).ContinueWith(_ => Enqueue(action));
            return true;
        }

        public IDispatcherTimer CreateTimer() => new Timer(this);

        sealed class Timer : IDispatcherTimer
        {
            readonly MainLoop loop;
            System.Threading.Timer timer;

            public Timer(MainLoop loop) => this.loop = loop;

            public TimeSpan Interval { get; set; }
            public bool IsRepeating { get; set; } = true;
            public bool IsRunning => timer != null;
            public event EventHandler Tick;

            public void Start()
            {
                Stop();
                timer = new System.Threading.Timer(_ => loop.Enqueue(Fire), null, Interval, IsRepeating ? Interval : Timeout.InfiniteTimeSpan);
            }

            public void Stop()
            {
                timer?.Dispose();
                timer = null;
            }

            void Fire()
            {
                if (timer == null)
                    return;
                if (!IsRepeating)
                    Stop();
                Tick?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
