/*
 * Reads barcodes from a camera view, stores the first decoded value in the shared
 * Constants.ScanData, gives sound and vibration feedback, and then runs the bound view model's
 * scanned command. The view model is taken from BindingContext when the page appears, so
 * detections before the first appearance find it unset. Any open popups are closed when the page
 * is left or the back button is pressed.
 */
using Microsoft.Maui.Controls;
using Mopups.Services;
using rentaLix.ServiceConfiguration;
using rentaLix.Helpers;
using rentaLix.ViewModels;
using ZXing.Net.Maui;

namespace rentaLix.Views;

public partial class PelmemexView : ContentPage
{
    PelmemexViewViewModel Model;
    public PelmemexView()
    {
        InitializeComponent();

        // Accepts every format and auto-rotates, and reports a single result per detection, so
        // only one code is read at a time.
        cameraBarcodeReaderView.Options = new BarcodeReaderOptions
        {
            Formats = BarcodeFormats.All,
            AutoRotate = true,
            Multiple = false
        };
    }
    protected void BarcodesDetected(object sender, BarcodeDetectionEventArgs e)
    {
        // The camera raises this on its own thread, so it is handled again on the main thread.
        if (!MainThread.IsMainThread)
        {
            MainThread.BeginInvokeOnMainThread(() => BarcodesDetected(sender, e));
            return;
        }
        try
        {
            // If Results is empty, FirstOrDefault gives null and reading Value throws; the catch
            // below logs it, so nothing is stored and the command does not run.
            Constants.ScanData = e.Results.FirstOrDefault().Value;
            Model.IsBarCodeDetecting = false;
            var soundVibrate = new SoundVibrateSevice();
            soundVibrate.PlaySoundVibrate();
            Model?.OnBarcodeScannedCommand.Execute();
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex.Message);
        }
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        Model = this.BindingContext as PelmemexViewViewModel;
    }
    protected override bool OnBackButtonPressed()
    {
        var popUpStackCount = MopupService.Instance.PopupStack?.Count;
        if (popUpStackCount > 0)
        {
            MopupService.Instance.PopAllAsync(true);
            return true;
        }
        else
        {
            return base.OnBackButtonPressed();
        }
    }
    protected override void OnDisappearing()
    {
        var popUpStackCount = MopupService.Instance.PopupStack?.Count;
        if (popUpStackCount > 0)
        {
            MopupService.Instance.PopAllAsync(true);
        }
        base.OnDisappearing();
    }
}
