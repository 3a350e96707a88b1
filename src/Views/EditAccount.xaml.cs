/*
 * When the first name, last name or first address line loses focus, that field is rewritten in
 * title case through FirstLetterToUpper.
 */
#region Using directives

using rentaLix.GlobalPopUpAndLoading;
using rentaLix.ViewModels;

#endregion

namespace rentaLix.Views
{
    public partial class EditAccount : ContentPage
    {
        public EditAccount()
        {
            InitializeComponent();
        }

        private void EntryWithoutUnderLine_Unfocused(object sender, FocusEventArgs e)
        {
            FName.Text = FirstLetterToUpper(FName.Text);
        }

        private void EntryWithoutUnderLine_Unfocused_1(object sender, FocusEventArgs e)
        {
            LName.Text = FirstLetterToUpper(LName.Text);
        }

        private void Address1_Unfocused(object sender, FocusEventArgs e)
        {
            Address1.Text = FirstLetterToUpper(Address1.Text);
        }

        public string FirstLetterToUpper(string str)
        {
            if (str == null)
                return null;

            // Lowercasing first matters because ToTitleCase leaves all-caps words unchanged, so
            // "mARY ann" becomes "Mary Ann". One-character and empty strings are only upper-cased,
            // and null stays null.
            if (str.Length > 1)
                return System.Globalization.CultureInfo.CurrentCulture.TextInfo.ToTitleCase(str.ToLower());

            return str.ToUpper();
        }
    }
}
