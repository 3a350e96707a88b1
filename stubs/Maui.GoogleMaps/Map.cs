// Stand-in for the Maui.GoogleMaps package's map view: it keeps its pins, lines, region and settings
// and draws nothing. ClickInfoWindow and DragPin let a text host act as the user's finger.
using System.Collections.ObjectModel;

namespace Maui.GoogleMaps;

/// <summary>
/// Keeps pins, lines, region and settings without drawing. MoveToRegion sets Region at once,
/// ignoring animate. DragPin, which the package lacks, raises start then end around moving a
/// draggable pin.
/// </summary>
public class Map : View
{
    public ObservableCollection<Pin> Pins { get; } = new();
    public ObservableCollection<Polyline> Polylines { get; } = new();
    public UiSettings UiSettings { get; } = new();
    public MapType MapType { get; set; }
    public MapStyle MapStyle { get; set; }
    public bool MyLocationEnabled { get; set; }
    public MapSpan Region { get; private set; }

    public event EventHandler<InfoWindowClickedEventArgs> InfoWindowClicked;
    public event EventHandler<PinDragEventArgs> PinDragStart;
    public event EventHandler<PinDragEventArgs> PinDragEnd;

    public void MoveToRegion(MapSpan mapSpan, bool animate = true) => Region = mapSpan;

    public void ClickInfoWindow(Pin pin) => InfoWindowClicked?.Invoke(this, new InfoWindowClickedEventArgs(pin));

    public bool DragPin(Pin pin, Position to)
    {
        if (!pin.IsDraggable)
            return false;
        PinDragStart?.Invoke(this, new PinDragEventArgs(pin));
        pin.Position = to;
        PinDragEnd?.Invoke(this, new PinDragEventArgs(pin));
        return true;
    }
}

public class UiSettings
{
    public bool MyLocationButtonEnabled { get; set; }
    public bool ZoomGesturesEnabled { get; set; }
    public bool ZoomControlsEnabled { get; set; }
    public bool CompassEnabled { get; set; }
    public bool IndoorLevelPickerEnabled { get; set; }
    public bool MapToolbarEnabled { get; set; }
    public bool RotateGesturesEnabled { get; set; }
    public bool ScrollGesturesEnabled { get; set; }
    public bool TiltGesturesEnabled { get; set; }
}

public enum MapType { Street, Hybrid }

public class MapStyle
{
    public string Json { get; private init; }
    public static MapStyle FromJson(string json) => new() { Json = json };
}

public class InfoWindowClickedEventArgs(Pin pin) : EventArgs
{
    public Pin Pin { get; } = pin;
}

public class PinDragEventArgs(Pin pin) : EventArgs
{
    public Pin Pin { get; } = pin;
}
