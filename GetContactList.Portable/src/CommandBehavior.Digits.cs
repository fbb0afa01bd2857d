using System.Linq;
using Xamarin.Forms;

internal sealed partial class CommandBehavior
{
    /// <summary>
    /// Keeps the entry to digits: a change that brings a non-digit puts the old text back.
    /// </summary>
    void OnEntryTextChanged(object sender, TextChangedEventArgs e)
    {
        if (!string.IsNullOrEmpty(e.NewTextValue) && !e.NewTextValue.All(char.IsDigit))
            ((Entry)sender).Text = e.OldTextValue;
    }
}
