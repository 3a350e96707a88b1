using CommunityToolkit.Maui;
using Prism;
using rentaLix;
using System.Net.Sockets;
using Microsoft.Maui.Devices.Sensors;
using rentaLix.Model;
using fentaTo.ServiceConfiguration;
using Mopups.Hosting;
using ZXing.Net.Maui.Controls;
using rentaLix.Views;
using fentaTo.Views;
using Element = Microsoft.Maui.Controls.Element;

namespace fentaTo;

public static class MauiProgram
{
	public static MauiApp CreateMauiApp()
	{
        var builder = MauiApp.CreateBuilder();
        Microsoft.Maui.Handlers.EntryHandler.Mapper.AppendToMapping("Entry", (handler, view) =>
        {
#if ANDROID
            if (view is EntryWithoutUnderLine entry)
            {
                handler.PlatformView.SetBackgroundColor(Android.Graphics.Color.Transparent);
            }
#endif
        });
        builder.UseMauiApp<App>()
            .UsePrism(PrismStartup.Configure)
            .ConfigureMopups()
            .UseMauiCommunityToolkit()
            .UseMauiCommunityToolkitMediaElement()
            .UseBarcodeReader()
            .ConfigureFonts(fonts =>
			{
				fonts.AddFont("OpenSans-Regular.ttf", "OpenSansRegular");
				fonts.AddFont("OpenSans-Semibold.ttf", "OpenSansSemibold");
                fonts.AddFont("materialdesignicons-webfont.ttf", "MaterialFontFamily");
            });


		return builder.Build();
	}
}
