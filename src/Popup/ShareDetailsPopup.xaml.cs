/*
 * Offers to share tracking details through the platform share sheet as text, or as an image file
 * when image bytes were supplied. After either share, and on close, the caller's action runs. Only
 * the close path pops the popup, and background taps are ignored.
 */
using Mopups.Services;
using System;
using rentaLix.Model;
using Microsoft.Maui.Controls.Xaml;
using static rentaLix.Helpers.CommanHelper;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using rentaLix.Helpers;

namespace rentaLix.Popup;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class ShareDetailsPopup
{
    string _Details;
    byte[] _Bytes;
    Action _action;
    public ShareDetailsPopup(string Details, byte[] Bytes, Action action)
    {
        InitializeComponent();
        _Details = Details;
        _Bytes = Bytes;
        _action = action;
        // The image option and its separator line show only when bytes are supplied.
        line.IsVisible = Image.IsVisible = Bytes != null;
    }

    private async void TapGestureRecognizer_Tapped(object? sender, EventArgs e)
    {
        _action();
        await MopupService.Instance.PopAsync();
    }
    protected override bool OnBackButtonPressed()
    {
        return false;
    }

    protected override bool OnBackgroundClicked()
    {
        return false;
    }

    private async void TapGestureRecognizer_Tapped_1(object? sender, EventArgs e)
    {
        // The share sheet is awaited before the action runs, and the popup stays open afterwards.
        await Share.RequestAsync(new ShareTextRequest
        {
            Subject = fentaTo.AppResource.AppResources.TrackingDetails,
            Text = _Details
        });
        _action();
   }

    private async void TapGestureRecognizer_Tapped_2(object? sender, EventArgs e)
    {
        ShareFileRequest shareFileRequest = new ShareFileRequest();
        shareFileRequest.Title = fentaTo.AppResource.AppResources.TrackingDetails;
        // SaveTempPicture gets the fixed name "Image.jpg" with the bytes; its returned path
        // becomes the file handed to the share sheet.
        shareFileRequest.File = new ShareFile(SaveTempPicture($"Image.jpg", _Bytes));
        await Share.RequestAsync(shareFileRequest);
        _action();
    }
}
