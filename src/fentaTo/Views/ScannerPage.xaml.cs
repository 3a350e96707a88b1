using Microsoft.Maui.Controls.Xaml;
using Mopups.Pages;
using Mopups.Services;
using System;
using System.Linq;
using rentaLix.Helpers;
using ZXing.Net.Maui;

namespace fentaTo.Views;

[XamlCompilation(XamlCompilationOptions.Skip)]
public partial class ScannerPage : PopupPage
{
    private Action<string> _action;
    public ScannerPage(Action<string> action)
	{
        InitializeComponent();
        _action=action;
        cameraBarcodeReaderView.Options = new BarcodeReaderOptions
        {
            Formats = BarcodeFormats.All,
            AutoRotate = true,
            Multiple = false
        };
    }
    /// <summary>
    /// With Multiple off only the first result is used. An empty result list makes first null and
    /// the exception is swallowed and logged. The camera raises this on its own thread, so it is
    /// handled again on the main thread.
    /// </summary>
    protected async void BarcodesDetected(object sender, BarcodeDetectionEventArgs e)
    {
        if (!MainThread.IsMainThread)
        {
            MainThread.BeginInvokeOnMainThread(() => BarcodesDetected(sender, e));
            return;
        }
        try
        {
            var first = e.Results.FirstOrDefault();
            string barcodeValue = first.Value;
            // Detection is stopped before the callback so a second frame cannot fire the action
            // twice while the popup closes.
            cameraBarcodeReaderView.IsDetecting = false;
            _action.Invoke(barcodeValue.ToString());
            new SoundVibrateSevice().PlaySoundVibrate();
            await MopupService.Instance.PopAsync(true);
        }
        catch (Exception ex) 
        {
            Console.WriteLine(ex.Message);
        }
    }
}
