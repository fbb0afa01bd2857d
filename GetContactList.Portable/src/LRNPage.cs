/*
 * Shows the circle and operator names for a code picked from LRNManger.Entries; the picker lists
 * entries in order, so its index is the entry index.
 */
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GetContactList.Portable
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class LRNPage : ContentPage
	{
		public LRNPage ()
		{
			InitializeComponent ();
			// Lets the XAML bind to TapCommand.
			this.BindingContext = this;
			FillCodePicker ();
		}

		public System.Windows.Input.ICommand TapCommand {
			get {
				// Each get builds a new command that opens the bound string as a URL.
				return new Command<string>(async (url) =>
				{
					await Launcher.OpenAsync(url);
				});
			}
		}

		private void FillCodePicker()
		{
			for (int i = 0; i < LRNManger.Entries.Count; i++)
			{
				this.CodePicker.Items.Add(LRNManger.Entries[i].Code.ToString());
			}
		}

		private void Picker_SelectedIndexChanged(object sender, EventArgs e)
		{
			int indexPickerSelected = CodePicker.SelectedIndex;
			// -1 means nothing is selected.
			if(indexPickerSelected!=-1)
			{
				RoutingEntry entry = LRNManger.Entries[indexPickerSelected];
				CircleLabel.Text = Circle.CircleName(entry.Circle);
				OperatorLabel.Text = Operator.OperatorName(entry.Operator);
			}
		}

		protected override bool OnBackButtonPressed()
		{
			Navigation.PopAsync();
			// True marks the back press handled after popping.
			return true;
		}
	}
}
