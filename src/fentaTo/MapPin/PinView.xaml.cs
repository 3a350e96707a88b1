/*
 * Holds a pin image and its size, given once at construction, as read-only properties and makes
 * itself the binding source for its markup.
 */
using System.Runtime.CompilerServices;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace fentaTo.MapPin
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PinView : Grid
    {
        string _ImageView;
        double pinHeight;
        double pinWidth;
        public PinView(string imageView, double _pinHeight = 30, double _pinWidth = 30)
        {
            InitializeComponent();
            _ImageView = imageView; //PIN IMAGE
            pinHeight = _pinHeight; //PIN HEIGHT
            pinWidth = _pinWidth; // PIN WIDTH          
            // With itself as BindingContext, bindings resolve against these properties. They never
            // raise change notifications, so values are fixed after construction.
            BindingContext = this;
        }

        public string ImageView
        {
            get { return _ImageView; }
        }

        public double PinHeight
        {
            get { return pinHeight; }
        }

        public double PinWidth
        {
            get { return pinWidth; }
        }
    }
}
