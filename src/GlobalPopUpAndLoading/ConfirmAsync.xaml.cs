/*
 * Popup listing string options under a heading; tapping an option closes the popup and passes that
 * option's text to the callback, while the button closes it without a choice.
 */
using Mopups.Pages;
using Mopups.Services;

namespace rentaLix.GlobalPopUpAndLoading;
public partial class ConfirmAsync : PopupPage
{
    async void TapGestureRecognizer_Tapped(System.Object sender, System.EventArgs e)
    {
        await MopupService.Instance.PopAsync(true);
        // The sender is expected to be a Label, and its text is the chosen option.
        _Selected.Invoke((sender as Label).Text);
    }


    Action<string> _Selected;
    public ConfirmAsync(string Heading, List<string> OptionList, Action<string> Selected)
    {
        InitializeComponent();
        _Selected = Selected;
        ItemView.BindingContext = new Model { Items = OptionList, Heading = Heading };
    }

    async void Button_Clicked_1(System.Object sender, System.EventArgs e)
    {
        await MopupService.Instance.PopAsync(true);
    }
}

public class Model
{
    public List<string> Items { get; set; }
    public string Heading { get; set; }
    public Model()
    {

    }
}
