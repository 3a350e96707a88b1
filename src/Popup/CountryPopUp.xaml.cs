/*
 * Shows a searchable list and returns one picked entry. Search filters the full list given at
 * construction, and selecting an entry closes the popup before the callback gets it.
 */
using rentaLix.Model;
using Mopups.Services;

namespace rentaLix.Popup;

public partial class CountryPopUp
{
    private readonly List<ItemModel> list;
    private readonly Action<ItemModel> _action;

    public CountryPopUp(string title, List<ItemModel> items, Action<ItemModel> action)
    {
        InitializeComponent();
        this.CountryList.ItemsSource = items;
        this.list = items;
        this.searchBar.Placeholder = title;
        this._action = action;

    }

    /// <summary>
    /// Closes without calling the callback.
    /// </summary>
    private async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
    {
        await MopupService.Instance.PopAsync(true);

    }

    private async void CountryList_ItemSelected(object sender, SelectedItemChangedEventArgs e)
    {
        var countryIso = e.SelectedItem as ItemModel;
        await MopupService.Instance.PopAsync(true);
        _action(countryIso);


    }

    private void SearchBar_TextChanged(object sender, TextChangedEventArgs e)
    {
        // Filtering always starts from the full list, so deleting characters widens the results
        // again, and empty text shows every entry.
        this.CountryList.ItemsSource = list.FindAll(x => x.Text.ToLower().Contains(e.NewTextValue.ToLower()));

    }
}
