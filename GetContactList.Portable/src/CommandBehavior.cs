/*
 * Connects OnEntryTextChanged to an Entry's TextChanged event while the behavior is attached, and
 * removes it on detach so the Entry stops calling it.
 */
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using GetContactList.Portable;

internal sealed partial class CommandBehavior : Behavior<Entry>
{
    public CommandBehavior()
    {
    }

    protected override void OnAttachedTo(Entry bindable)
    {
        bindable.TextChanged += OnEntryTextChanged;
        base.OnAttachedTo(bindable);
    }

    protected override void OnDetachingFrom(Entry bindable)
    {
        bindable.TextChanged -= OnEntryTextChanged;
        base.OnDetachingFrom(bindable);
    }
}
