/*
 * Plain content page whose layout comes from its XAML, loaded by InitializeComponent.
 */
using Xamarin.Forms;

namespace RalbeTo
{
    public partial class MainPage : ContentPage
    {
        public MainPage()
        {
            InitializeComponent();

        }
    }
}
