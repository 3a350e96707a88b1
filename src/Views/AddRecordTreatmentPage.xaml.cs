/*
 * Code-behind for a form where the user picks a time of day and a day, and each pick is written
 * into the view model's SelectedTime and SelectedDay. Model is taken from BindingContext in
 * OnAppearing, so the tap handlers rely on the page having appeared before any tap. The third day
 * button's text is set in the constructor, and the day handler later matches taps against that
 * text. On back press or when the page disappears, any open Mopups popups are closed.
 */
using System;
using Microsoft.Maui.Controls;
using Microsoft.Maui;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Storage;
using Microsoft.Maui.Networking;
using Microsoft.Maui.ApplicationModel;
using Mopups.Services;
using fentaTo.AppResource;
using rentaLix.Helpers;
using rentaLix.ServiceConfiguration;
using rentaLix.ViewModels;

namespace rentaLix.Views;

public partial class AddRecordTreatmentPage : ContentPage
{
	public AddRecordTreatmentViewModel Model { get; private set; }
	public Button DateButton { get; private set; }
    public AddRecordTreatmentPage()
	{
		InitializeComponent();
		// The third day button shows the weekday name two days ahead in the current culture, so on
		// a Monday it reads the name for Wednesday, and Button_Clicked1 recognises it by this
		// text.
		Sunday.Text = DateTime.Now.AddDays(2).ToString("dddd");
        // Dates before today cannot be picked.
        DateTimePicker.MinimumDate = DateTime.Today;

    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        Model = BindingContext as AddRecordTreatmentViewModel;
    }
    /// <summary>
    /// Time-of-day handler: all four buttons are reset before the tapped one is highlighted, so
    /// only one stays highlighted. Matching ignores case through ToLower; a button whose text fits
    /// no resource string is still highlighted but leaves SelectedTime unchanged.
    /// </summary>
    private void Button_Clicked(object sender, EventArgs e)
    {
        Evening.BackgroundColor = Colors.WhiteSmoke;
        Night.BackgroundColor = Colors.WhiteSmoke;
        Afternoon.BackgroundColor = Colors.WhiteSmoke;
        Morning.BackgroundColor = Colors.WhiteSmoke;
        (sender as Button).BackgroundColor = Color.FromArgb("#d9a340");
        if ((sender as Button).Text.ToLower() == AppResources.Morning.ToLower())
        {
            Model.SelectedTime = (int)DayTime.Morning;
        }
        if ((sender as Button).Text.ToLower() == AppResources.Afternoon.ToLower())
        {
            Model.SelectedTime = (int)DayTime.Afternoon;
        }
        if ((sender as Button).Text.ToLower() == AppResources.Evening.ToLower())
        {
            Model.SelectedTime = (int)DayTime.Evening;
        }
        if ((sender as Button).Text.ToLower() == AppResources.Night.ToLower())
        {
            Model.SelectedTime = (int)DayTime.Night;
        }
    }

    /// <summary>
    /// Day handler: the Date button's label goes back to the SelectDate text. Each branch sets
    /// SelectedDay from DateTime.Now plus 0, 1 or 2 days, keeping the current clock time, while the
    /// picker gets midnight of the same day, then returns.
    /// </summary>
    private void Button_Clicked1(object sender, EventArgs e)
    {
        Today.BackgroundColor = Colors.WhiteSmoke;
        Tomorrow.BackgroundColor = Colors.WhiteSmoke;
        Sunday.BackgroundColor = Colors.WhiteSmoke;
        Date.BackgroundColor = Colors.WhiteSmoke;
        Date.Text = AppResources.SelectDate;

        (sender as Button).BackgroundColor = Color.FromArgb("#d9a340");
        if ((sender as Button).Text.ToLower() == AppResources.Today.ToLower())
        {
            cIcon.IsVisible = false;
            Model.SelectedDay = DateTime.Now;
            DateTimePicker.IsVisible = true;
            DateTimePicker.Date = DateTime.Today;
            return;
        }
        if ((sender as Button).Text.ToLower() == AppResources.Tomorrow.ToLower())
        {
            cIcon.IsVisible = false;
            Model.SelectedDay = DateTime.Now.AddDays(1);
            DateTimePicker.IsVisible = true;
            DateTimePicker.Date = DateTime.Today.AddDays(1);
            return;
        }
        // The null-conditional keeps a null Sunday.Text from throwing; the match uses the weekday
        // label written in the constructor.
        if ((sender as Button).Text.ToLower() == Sunday.Text?.ToLower())
        {
            cIcon.IsVisible = false;
            Model.SelectedDay = DateTime.Now.AddDays(2);
            DateTimePicker.IsVisible = true;
            DateTimePicker.Date = DateTime.Today.AddDays(2);
            return;
        }
    }
    /// <summary>
    /// A date chosen in the picker replaces any day set by the quick buttons.
    /// </summary>
    private void DateTimePicker_DateSelected(object sender, DateChangedEventArgs e)
    {
        Model.SelectedDay = e.NewDate;
    }
    /// <summary>
    /// The three quick-day buttons are greyed but the Date button keeps its colour; focusing the
    /// picker opens it. The tapped button is kept in DateButton.
    /// </summary>
    private void Date_Clicked(object sender, EventArgs e)
    {
        Today.BackgroundColor = Colors.WhiteSmoke;
        Tomorrow.BackgroundColor = Colors.WhiteSmoke;
        Sunday.BackgroundColor = Colors.WhiteSmoke;
        cIcon.IsVisible = true;
        DateButton = sender as Button;
        DateTimePicker.IsVisible = true;
        DateTimePicker.Focus();
    }

    /// <summary>
    /// While popups are open, a back press closes them all and returns true so the page stays;
    /// PopAllAsync is started without awaiting.
    /// </summary>
    protected override bool OnBackButtonPressed()
    {
        if (MopupService.Instance.PopupStack?.Count > 0)
        {
            MopupService.Instance.PopAllAsync(true);
            return true;

        }
        else
        {
            return base.OnBackButtonPressed();
        }
    }
    /// <summary>
    /// Popups are closed before the base handler runs, so none stay on screen after the page
    /// leaves.
    /// </summary>
    protected override void OnDisappearing()
    {
        if (MopupService.Instance.PopupStack?.Count > 0)
        {
            MopupService.Instance.PopAllAsync(true);
        }
        base.OnDisappearing();
    }
}
