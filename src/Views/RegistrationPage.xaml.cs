/*
 * Checks the typed date of birth as eight digits (day, month, year), turns it into text such as
 * 15-Mar-2001 and stores it on the bound view model, using IsDOB and DOBMessage to report errors.
 * First name, last name and address are title-cased when their fields lose focus. The view model
 * is read from BindingContext on appearing, so these handlers rely on the page having appeared.
 */
using Microsoft.Maui.Controls;
using Mopups.Services;
using System.Globalization;
using rentaLix.ViewModels;

namespace rentaLix.Views;

public partial class RegistrationPage : ContentPage
{
    RegistrationPageViewModel viewModel;
    public RegistrationPage()
    {
        InitializeComponent();
    }
    protected override void OnAppearing()
    {
        base.OnAppearing();
        viewModel = this.BindingContext as RegistrationPageViewModel;
    }

    private void birthdate_TextChanged(object sender, TextChangedEventArgs e)
    {
        try
        {
            var data = birthdate.Text;
            if (!string.IsNullOrEmpty(data?.Trim()))
            {
                // Eleven characters is the length of the converted form, such as 15-Mar-2001, and
                // text of that length is left without any check.
                if (data.Length == 11)
                {
                    return;
                }
                else if (data.Contains("-"))
                {
                    viewModel.IsDOB = true;
                    viewModel.DOBMessage = fentaTo.AppResource.AppResources.DateOfBirthIncorrect;
                }
                else if (data.Length == 8)
                {
                    // For example, 15032001 gives day 15, month 03 and year 2001; non-digit text
                    // makes Convert.ToInt32 throw, and the catch only logs it, so the earlier
                    // state stays.
                    var day = data.Substring(0, 2);
                    var month = data.Substring(2, 2);
                    var year = data.Substring(4, 4);
                    if (Convert.ToInt32(month) > 12)
                    {
                        viewModel.IsDOB = true;
                        viewModel.DOBMessage = fentaTo.AppResource.AppResources.DateOfBirthIncorrect;
                        return;
                    }
                    else
                    {
                        viewModel.IsDOB = false;
                    }
                    // The month number becomes its Month name, so 03 turns into Mar and the date
                    // reads 15-Mar-2001.
                    var m = (Month)Convert.ToInt32(month);

                    var dobDate = day + "-" + m.ToString() + "-" + year;
                    if (ValidateDate(dobDate))
                    {
                        viewModel.DOB = dobDate;
                        viewModel.IsDOB = false;
                    }
                    else
                    {
                        viewModel.IsDOB = true;
                        viewModel.DOBMessage = fentaTo.AppResource.AppResources.DateOfBirthIncorrect;
                    }
                    // This check runs after the one above and sets IsDOB and DOBMessage again, so
                    // its outcome is what remains; a date that cannot be parsed fails here too and
                    // gets the EnterPastDate message.
                    if (ValidateDatePast(dobDate))
                    {
                        viewModel.DOB = dobDate;
                        viewModel.IsDOB = false;
                    }
                    else
                    {
                        viewModel.IsDOB = true;
                        viewModel.DOBMessage = fentaTo.AppResource.AppResources.EnterPastDate;
                    }
                }
                else
                {
                    viewModel.IsDOB = true;
                    viewModel.DOBMessage = fentaTo.AppResource.AppResources.DateOfBirthIncorrect;
                }
            }
            else
            {
                viewModel.IsDOB = true;
                viewModel.DOBMessage = fentaTo.AppResource.AppResources.PleaseEnterDateOfBirth;
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex.Message);
        }
    }
    bool ValidateDatePast(string date)
    {
        try
        {
            // The text is made of the English Month names and a Gregorian year, so parsing uses
            // the invariant culture, whatever the phone's culture and calendar.
            var pastValidationDate = Convert.ToDateTime(date, CultureInfo.InvariantCulture);
            var today = DateTime.Now;
            // Only the date parts are compared, so today itself does not count as past.
            if (pastValidationDate.Date < today.Date)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex.Message);
            return false;
        }
    }

    /// <summary>
    /// Succeeds only if the invariant culture can parse the text as a date, so 31-Feb-2001 fails
    /// while 28-Feb-2001 passes.
    /// </summary>
    bool ValidateDate(string date)
    {
        try
        {
            var validationDate = Convert.ToDateTime(date, CultureInfo.InvariantCulture);
            return true;
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex.Message);
            return false;
        }
    }
    protected override bool OnBackButtonPressed()
    {
        var popUpStackCount = MopupService.Instance.PopupStack?.Count;
        if (popUpStackCount > 0)
        {
            MopupService.Instance.PopAllAsync(true);
            return true;
        }
        else
        {
            return base.OnBackButtonPressed();
        }
    }
    protected override void OnDisappearing()
    {
        var popUpStackCount = MopupService.Instance.PopupStack?.Count;
        if (popUpStackCount > 0)
        {
            MopupService.Instance.PopAllAsync(true);
        }
        base.OnDisappearing();
    }

    private void FName_Unfocused(object sender, FocusEventArgs e)
    {
        viewModel.FName = FirstLetterToUpper(viewModel.FName);
    }

    private void LName_Unfocused(object sender, FocusEventArgs e)
    {
        viewModel.LName = FirstLetterToUpper(viewModel.LName);
    }

    private void Address_Unfocused(object sender, FocusEventArgs e)
    {
        viewModel.Address = FirstLetterToUpper(viewModel.Address);
    }
    /// <summary>
    /// Strings longer than one character are lower-cased and then title-cased with the current
    /// culture, so mcDONALD smith becomes Mcdonald Smith; a single character is upper-cased, and an
    /// empty string stays empty.
    /// </summary>
    public string FirstLetterToUpper(string str)
    {
        if (str == null)
            return null;

        if (str.Length > 1)
            return CultureInfo.CurrentCulture.TextInfo.ToTitleCase(str.ToLower());

        return str.ToUpper();
    }
    /// <summary>
    /// Maps the month numbers 1 to 12 to the three-letter names used in the date text.
    /// </summary>
    public enum Month
    {
        Jan = 1,
        Feb = 2,
        Mar = 3,
        Apr = 4,
        May = 5,
        Jun = 6,
        Jul = 7,
        Aug = 8,
        Sep = 9,
        Oct = 10,
        Nov = 11,
        Dec = 12
    }

    private void Button_Clicked(object sender, EventArgs e)
    {

    }
}
