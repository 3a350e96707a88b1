// Stand-in for the Maui.GoogleMaps package's pins, lines, positions and icons: plain values, nothing drawn.
namespace Maui.GoogleMaps;

/// <summary>
/// Pins, lines, spans and icons are plain values here. Nothing is drawn, and a view icon only keeps
/// its factory.
/// </summary>
public class Pin
{
    public PinType Type { get; set; }
    public string Label { get; set; }
    public string Address { get; set; }
    public object Tag { get; set; }
    public Position Position { get; set; }
    public BitmapDescriptor Icon { get; set; }
    public bool IsDraggable { get; set; }
    public float Rotation { get; set; }
}

public enum PinType { Place }

public class Polyline
{
    public Color StrokeColor { get; set; }
    public float StrokeWidth { get; set; }
    public IList<Position> Positions { get; } = new List<Position>();
}

public readonly record struct Position(double Latitude, double Longitude);

public readonly record struct Distance(double Meters)
{
    public static Distance FromMeters(double meters) => new(meters);
    public static Distance FromKilometers(double kilometers) => new(kilometers * 1000);
}

public record MapSpan(Position Center, Distance Radius)
{
    public static MapSpan FromCenterAndRadius(Position center, Distance radius) => new(center, radius);
}

public class BitmapDescriptor(Func<View> view)
{
    public Func<View> View { get; } = view;
}

public static class BitmapDescriptorFactory
{
    public static BitmapDescriptor FromView(Func<View> view) => new(view);
}
