/*
 * Page where a hive is entered. It reads the AddHivePageViewModel from BindingContext each time it
 * appears, keeps one numeric entry to a single character without '.' or '-', and checks a
 * date-of-birth entry typed as MMYYYY. Leaving that field turns six digits into a month-name/year
 * string in the view model's DOB, or sets IsDOB and a message when the month, the year floor or
 * the past-date check fails; refocusing puts the raw digits back. Back press or leaving closes any
 * open popups.
 */
using Mopups.Services;
using fentaTo.AppResource;
using rentaLix.GlobalPopUpAndLoading;
using rentaLix.ViewModels;

namespace rentaLix.Views;

public partial class AddHivePage : ContentPage
{
    #region Constructor  
    // Intialize all Controls
    public AddHivePage()
    {
        InitializeComponent();
    }
    #endregion Constructor
    public AddHivePageViewModel Model { get; private set; }
    protected override void OnAppearing()
    {
        base.OnAppearing();
        // Model stays null if BindingContext is another type; the DOB handler then throws inside
        // its try and only logs the error.
        Model = BindingContext as AddHivePageViewModel;
    }
    private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
    {

    }

    protected override bool OnBackButtonPressed()
    {
        if (MopupService.Instance.PopupStack?.Count > 0)
        {
            MopupService.Instance.PopAllAsync();
            return true;
        }
        else
        {
            return base.OnBackButtonPressed();
        }
    }
    protected override void OnDisappearing()
    {
        if (MopupService.Instance.PopupStack?.Count > 0)
        {
            MopupService.Instance.PopAllAsync();
        }

        base.OnDisappearing();
    }
    /// <summary>
    /// Starting at 1 lets a month number 1 to 12 be cast straight to its three-letter name.
    /// </summary>
    public enum Month : int
    {
        Jan = 1,
        Feb,
        Mar,
        Apr,
        May,
        Jun,
        Jul,
        Aug,
        Sep,
        Oct,
        Nov,
        Dec,
    }
    /// <summary>
    /// Text containing '.' or '-' is cleared and an alert shown; clearing raises the event again
    /// with empty text, which is skipped. Otherwise only the newest character is kept, e.g. "3"
    /// followed by typing "7" gives "37", which becomes "7", and the single character then maps to
    /// itself.
    /// </summary>
    private async void EntryWithoutUnderLine_TextChanged(object sender, TextChangedEventArgs e)
    {
        if (!string.IsNullOrEmpty(e.NewTextValue))
        {
            if (e.NewTextValue.Contains(".") || e.NewTextValue.Contains("-"))
            {
                (sender as EntryWithoutUnderLine).Text = "";
                await MopupService.Instance.PushAsync(new AlertPop_Up(AppResources.Failed, AppResources.Pleaseenternumericonly, null));
                return;
            }
            else
            if (!string.IsNullOrEmpty(e.NewTextValue))
            {
                (sender as Entry).Text = e.NewTextValue.Substring(e.NewTextValue.Length - 1, 1);
            }
        }
    }
    /// <summary>
    /// Last raw text of the DOB entry, kept so focusing can restore the digits the user typed.
    /// </summary>
    string rawDob = "";
    private void DobEntry_Unfocused(object sender, FocusEventArgs e)
    {
        try
        {
            var text = DobEntry.Text;
            rawDob = text;
            if (!string.IsNullOrEmpty(text?.Trim()))
            {
                // Text of exactly 11 characters is left as is, with no validation.
                if (text.Length == 11)
                {
                    return;
                }
                if (text.Contains("-"))
                {
                    Model.IsDOB = true;
                    Model.DOBMessage = AppResources.PleaseentervalidDOB;
                    return;
                }
                // Six characters are read as MMYYYY, e.g. "032020" gives month "03" and year
                // "2020", formatted as "Mar/2020"; non-numeric parts make Convert throw, which the
                // catch logs without changing IsDOB.
                if (text.Length == 6)
                {
                    var mon = text.Substring(0, 2);
                    var yr = text.Substring(2, 4);
                    if (Convert.ToInt32(mon) > 12 || Convert.ToInt32(mon) < 1)
                    {
                        Model.IsDOB = true;
                        Model.DOBMessage = AppResources.PleaseentervalidDOB;
                        return;
                    }
                    Model.IsDOB = false;
                    var date = ((Month)Convert.ToInt32(mon)).ToString() + '/' + yr;
                    // Raised from 6 to 8 so an eight-character value such as "Mar/2020" fits;
                    // focusing sets it back to 6.
                    DobEntry.MaxLength = 8;
                    if (ValidateDate(yr))
                    {
                        Model.DOB = date;
                        Model.IsDOB = false;
                    }
                    else
                    {
                        Model.IsDOB = true;
                        Model.DOBMessage = AppResources.PleaseentervalidDOB;
                        return;
                    }

                    // A year over 1900 that passes is still rejected here if the month and year
                    // lie after today, e.g. next year or a later month of this year.
                    if (ValidateDatePast(mon, yr))
                    {
                        Model.DOB = date;
                        Model.IsDOB = false;
                    }
                    else
                    {
                        Model.IsDOB = true;
                        Model.DOBMessage = AppResources.EnterPastDate;
                    }
                }
                else
                {
                    Model.IsDOB = true;
                    Model.DOBMessage = AppResources.PleaseentervalidDOB;
                }
            }
        }
        catch (Exception error)
        {
            Console.WriteLine(error.Message);
        }
    }

    /// <summary>
    /// Restores the six-digit limit and the raw MMYYYY text so the user edits what they typed.
    /// </summary>
    private void DobEntry_Focused(object sender, FocusEventArgs e)
    {
        DobEntry.MaxLength = 6;
        DobEntry.Text = rawDob;
    }

    /// <summary>
    /// Only the lower bound is checked: 1901 passes, 1900 fails.
    /// </summary>
    private bool ValidateDate(string year)
    {
        if (Convert.ToInt32(year) > 1900)
        {
            return true;
        }
        else
        {
            return false;
        }
    }


    /// <summary>
    /// False when the year is after the current one, or is the current year with a later month;
    /// e.g. in March, "04" of this year fails and "03" passes. A parse failure also returns false.
    /// </summary>
    private bool ValidateDatePast(string mon, string yr)
    {
        try
        {
            if (Convert.ToInt32(yr) > DateTime.Now.Date.Year)
                return false;
            else
            if (Convert.ToInt32(yr) == DateTime.Now.Date.Year)
            {
                if (Convert.ToInt32(mon) <= DateTime.Now.Date.Month)
                    return true;
                else
                    return false;
            }
            else
                return true;
        }
        catch (Exception error)
        {
            Console.WriteLine(error.Message);
            return false;
        }
    }
}
