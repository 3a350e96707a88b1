/*
 * Content view that shows an HTML page from the Android asset folder in a web view.
 */
namespace rentaLix.GlobalPopUpAndLoading;

public partial class Loading : ContentView
{
    public Loading()
    {
        InitializeComponent();
        webView.Source = new UrlWebViewSource
        {
            Url = "file:///android_asset/loadingandroid.html"
        };
    }
}
