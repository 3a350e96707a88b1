// Stand-in for the Plugin.Media package's abstractions: the camera interface, its options and the file it returns.
namespace Plugin.Media.Abstractions;

/// <summary>
/// Only a Rear camera here, unlike the plugin, which also offers Front.
/// </summary>
public interface IMedia
{
    bool IsCameraAvailable { get; }
    bool IsTakeVideoSupported { get; }
    Task<bool> Initialize();
    Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options, CancellationToken token = default);
    Task<MediaFile> TakeVideoAsync(StoreVideoOptions options, CancellationToken token = default);
}

public class MediaFile(string path)
{
    public string Path { get; } = path;
    public Stream GetStream() => File.OpenRead(Path);
}

public enum CameraDevice { Rear }

public class StoreMediaOptions
{
    public string Directory { get; set; }
    public string Name { get; set; }
}

public class StoreCameraMediaOptions : StoreMediaOptions
{
    public CameraDevice DefaultCamera { get; set; }
    public int CompressionQuality { get; set; }
}

public class StoreVideoOptions : StoreCameraMediaOptions
{
    public TimeSpan DesiredLength { get; set; }
}
