using Mopups.Pages;
using Mopups.Services;
using rentaLix.Helpers;
using rentaLix.Model;

namespace rentaLix.GlobalPopUpAndLoading;
public partial class ChangeLanguage : PopupPage
{
    string Language = string.Empty;
    string Lang_code = string.Empty;

    Action _action;
    /// <summary>
    /// Marks the item whose Text equals the saved "Country" preference, defaulting to "English";
    /// every other item is unmarked.
    /// </summary>
    public ChangeLanguage(List<CSelectItem> data, Action action)
    {
        InitializeComponent();
        this._action = action;
            string locale = Preferences.Get("Country", "English");
            foreach (var item in data)
            {
                if (item.Text.Equals(locale))
                {
                    item.chked = true;
                }
                else
                {
                    item.chked = false;
                }
            }
        list.ItemsSource = data;


    }

    async void TapGestureRecognizer_Tapped(System.Object sender, System.EventArgs e)
    {
        await MopupService.Instance.PopAsync(true);
    }

    /// <summary>
    /// If no radio button was checked, Language and Lang_code are still empty and are passed on as
    /// is. The helper runs before the popup closes, then the action runs.
    /// </summary>
    async void Button_Clicked(System.Object sender, System.EventArgs e)
    {       
        CommanHelper.LanguageChangeHelper(new LanguageModel { Country = Language, CountryCode = Lang_code });
        await MopupService.Instance.PopAsync(true);
        _action.Invoke();
       
    }

    /// <summary>
    /// Stores "CountryId" at once, even if the user later cancels. Value and ClassId on the button
    /// must be set, or ToString throws. Only the button being checked counts, not the one being
    /// unchecked.
    /// </summary>
    void EC_CheckedChanged(System.Object sender, Microsoft.Maui.Controls.CheckedChangedEventArgs e)
    {
        var rb = sender as RadioButton;
        var val = rb.BindingContext as CSelectItem;

        if (val != null && e.Value)
        {
            Preferences.Set("CountryId", val.SelectedValue);
            Language = rb.Value.ToString();
            Lang_code = rb.ClassId.ToString();
        }
    }
}
