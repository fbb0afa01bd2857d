/*
 * Lets the user pick an MCC of 404 or 405 and then one of its MNCs, and shows the circle and
 * operator names for that pair. The constructor fills the MCC picker and builds one MNC list per
 * MCC from NetworkManager.Networks. Choosing an MCC swaps the MNC picker's source, and choosing an
 * MNC looks the network up in NetworkManager.MccMncDict.
 */
namespace GetContactList.Portable
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Input;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    using Xamarin.Essentials;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MccMncPage : ContentPage
    {
        /// <summary>
        /// MNCs of networks whose MCC is 404, kept in Networks order so that a picker index maps
        /// straight back to an entry.
        /// </summary>
        List<string> lstMnc_404;
        /// <summary>
        /// Every network whose MCC is not 404 lands here.
        /// </summary>
        List<string> lstMnc_405;

        public MccMncPage()
        {
            InitializeComponent();

            BindingContext = this;

            // Both handlers treat index 0 as 404 and any other index as 405, so the order of these
            // adds matters.
            pkrMcc.Items.Add("Mcc - 404");
            pkrMcc.Items.Add("Mcc - 405");

            FillMncLists();
        }

        /// <summary>
        /// Each read builds a new Command, which opens its string parameter through Launcher.
        /// </summary>
        public ICommand TapCommand => new Command<string>(async (url) => await Launcher.OpenAsync(url));

        void FillMncLists()
        {
            // Mnc lists grouped by Mcc code
            lstMnc_404 = new List<string>();
            lstMnc_405 = new List<string>();

            for (int i = 0; i < NetworkManager.Networks.Count; i++)
            {
                Network network = NetworkManager.Networks[i];

                if (network.Mcc == 404)
                {
                    lstMnc_404.Add(network.Mnc.ToString());
                }
                else
                {
                    lstMnc_405.Add(network.Mnc.ToString());
                }
            }
        }

        void Mcc_SelectedIndexChanged(object sender, EventArgs e)
        {
            int slctMcc = pkrMcc.SelectedIndex;

            // An index of -1 means nothing is selected, and the MNC picker is left unchanged.
            if (slctMcc != -1)
            {
                pkrMnc.ItemsSource = (slctMcc == 0) ? lstMnc_404 : lstMnc_405;
            }
        }

        void Mnc_SelectedIndexChanged(object sender, EventArgs e)
        {
            int slctMcc = pkrMcc.SelectedIndex;
            int slctMnc = pkrMnc.SelectedIndex;

            if (slctMnc != -1)
            {
                int mcc, mnc;

                if (slctMcc == 0)
                {
                    mcc = 404;
                    mnc = int.Parse(lstMnc_404[slctMnc]);
                }
                else
                {
                    mcc = 405;
                    mnc = int.Parse(lstMnc_405[slctMnc]);
                }

                // The key packs both codes into one number, so MCC 404 with MNC 45 gives 404045.
                Network network = NetworkManager.MccMncDict[(mcc * 1000) + mnc];
                lblCircle.Text = Circle.CircleName(network.Circle);
                lblOperator.Text = Operator.OperatorName(network.Operator);
            }
        }

        protected override bool OnBackButtonPressed()
        {
            // The page is popped here, so back is handled and the navigation page pops no more.
            Navigation.PopAsync();
            return true;
        }
    }
}
