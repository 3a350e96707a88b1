// Stand-in for the ZXing.Net.Maui package's camera view: no camera; Scan(value) is the camera seeing a
// code, raised on the caller's thread (the host's main thread) only while IsDetecting.
using ZXing.Net.Maui;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/dotnet/2022/maui/zxing", "ZXing.Net.Maui.Controls")]
[assembly: XmlnsDefinition("http://schemas.microsoft.com/dotnet/2022/maui/zxing", "ZXing.Net.Maui")]

namespace ZXing.Net.Maui.Controls;

public class CameraBarcodeReaderView : View
{
    public static readonly BindableProperty IsDetectingProperty =
        BindableProperty.Create(nameof(IsDetecting), typeof(bool), typeof(CameraBarcodeReaderView), true);

    public bool IsDetecting
    {
        get => (bool)GetValue(IsDetectingProperty);
        set => SetValue(IsDetectingProperty, value);
    }

    public BarcodeReaderOptions Options { get; set; }

    public event EventHandler<BarcodeDetectionEventArgs> BarcodesDetected;

    public bool Scan(string value)
    {
        if (!IsDetecting)
            return false;
        BarcodesDetected?.Invoke(this, new BarcodeDetectionEventArgs([new BarcodeResult(value)]));
        return true;
    }
}

public static class AppHostBuilderExtensions
{
    public static MauiAppBuilder UseBarcodeReader(this MauiAppBuilder builder) => builder;
}
