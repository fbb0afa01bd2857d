/*
 * Sets up the app: loads its XAML resources, then shows MainPage inside a NavigationPage so
 * further pages can be pushed onto a stack.
 */
using Xamarin.Forms;

namespace GetContactList.Portable
{
    public partial class App : Application
    {
        public App()
        {
            InitializeComponent();

            MainPage = new NavigationPage(new MainPage());
        }

        protected override void OnStart()
        {
        }

        protected override void OnSleep()
        {
        }

        protected override void OnResume()
        {
        }
    }
}
