/*
 * An Entry whose placeholder, text and background colours are set once at construction: white on
 * black under a dark system theme, black on white otherwise.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace rentaLix
{
    public class EntryWithoutUnderLine : Entry
    {
        public EntryWithoutUnderLine()
        {
            // The theme is read only here, so an entry created before a theme switch keeps its old
            // colours.
            PlaceholderColor = Application.Current.RequestedTheme == AppTheme.Dark ? Color.FromArgb("#FFFFFF") : Color.FromArgb("#000000");
            TextColor = Application.Current.RequestedTheme == AppTheme.Dark ? Color.FromArgb("#FFFFFF") : Color.FromArgb("#000000");
            BackgroundColor = Application.Current.RequestedTheme == AppTheme.Dark ? Color.FromArgb("#000000") : Color.FromArgb("#FFFFFF");
        }
    }
}
