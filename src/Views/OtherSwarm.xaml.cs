/*
 * Page that builds its XAML layout and clears every open popup on Back or when leaving.
 */
using ZXing.Net.Maui;
using rentaLix.Model;
using fentaTo.AppResource;

namespace rentaLix.Views;


public partial class OtherSwarm
{
   
    


    public OtherSwarm()
    {
        InitializeComponent();
        
    }
    

    protected override bool OnBackButtonPressed()
    {
        // When popups are open, Back only closes them and the page stays.
        if (Mopups.Services.MopupService.Instance.PopupStack?.Count > 0)
        {
            _ = Mopups.Services.MopupService.Instance.PopAllAsync();
            return true;
        }
        return base.OnBackButtonPressed();
    }
    protected override void OnDisappearing()
    {
        if (Mopups.Services.MopupService.Instance.PopupStack?.Count > 0)
        {
            _ = Mopups.Services.MopupService.Instance.PopAllAsync();
        }
        base.OnDisappearing();
    }

}
