/*
 * Collects a description and, in number mode, a numeric value, then closes the popup and passes
 * both trimmed strings to the caller's callback. The constructor flag sets whether the number
 * field is shown and which heading appears. Save_Clicked checks the number first, and only in
 * number mode, then the description. It stops at the first empty field and shows one message.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Mopups.Services;
using System;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Graphics;

namespace rentaLix.Popup;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class QuickInspectionPopup
{
    Action<string, string> _action;
    bool _IsNumber;
    public QuickInspectionPopup(Action<string, string> action, bool IsNumber)
    {
        InitializeComponent();
        _action = action;
        Numberfram.IsVisible=Number.IsVisible= IsNumber;
        _IsNumber = IsNumber;
        Heading.Text = IsNumber ? fentaTo.AppResource.AppResources.ToDo1 : fentaTo.AppResource.AppResources.QuickInspection;
    }

    private async void TapGestureRecognizer_Tapped(object? sender, EventArgs e)
    {
        await MopupService.Instance.PopAsync();
    }

    private async void Save_Clicked(object sender, EventArgs e)
    {
        if (_IsNumber)
        {
            if (string.IsNullOrEmpty(Number.Text?.Trim()))
            {
                ErrorMsg.IsVisible = true;
                ErrorMsg.Text = fentaTo.AppResource.AppResources.PleaseEnterDays;
                return;
            }
        }


        if (string.IsNullOrEmpty(Des.Text?.Trim()))
        {
            ErrorMsg.IsVisible = true;
            ErrorMsg.Text = fentaTo.AppResource.AppResources.PleaseEnterDescriptionn;
            return;
        }

        // The popup is popped before the callback runs. In description-only mode the second
        // argument is whatever the hidden number field holds, possibly null.
        await MopupService.Instance.PopAsync();
        _action.Invoke(Des.Text?.Trim(), Number.Text?.Trim());


    }

    private void Number_TextChanged(object? sender, TextChangedEventArgs e)
    {
        if (_IsNumber)
        {
            // Keeps only digits and dots, so "12a.5d" becomes "12.5"; repeated dots survive.
            // Setting Text raises TextChanged again, and that pass finds nothing left to strip.
            Number.Text = System.Text.RegularExpressions.Regex.Replace(Number.Text, "[^.0-9]", "");
            ErrorMsg.IsVisible = false;
            CheckValidation();
        }
    }

    private void CheckValidation()
    {
    }

    private void Des_TextChanged(object? sender, TextChangedEventArgs e)
    {
        // The error is cleared only in number mode, so in description-only mode a shown error
        // stays until the next save.
        if (_IsNumber)
        {
            ErrorMsg.IsVisible = false;
            CheckValidation();
        }
    }

    private void TapGestureRecognizer_Tapped1(object? sender, TappedEventArgs e)
    {

    }
}
