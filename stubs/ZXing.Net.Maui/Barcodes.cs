// Stand-in for the ZXing.Net.Maui package's reader options and results.
namespace ZXing.Net.Maui;

/// <summary>
/// Results hold only text, not the library's format.
/// </summary>
public enum BarcodeFormats { All }

public class BarcodeReaderOptions
{
    public BarcodeFormats Formats { get; set; }
    public bool AutoRotate { get; set; }
    public bool Multiple { get; set; }
}

public class BarcodeResult(string value)
{
    public string Value { get; } = value;
}

public class BarcodeDetectionEventArgs(BarcodeResult[] results) : EventArgs
{
    public BarcodeResult[] Results { get; } = results;
}
