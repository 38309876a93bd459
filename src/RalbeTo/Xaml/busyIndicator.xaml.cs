/*
 * Content page whose layout is defined in XAML, compiled at build time and loaded by
 * InitializeComponent.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RalbeTo.ViewModel;
using RalbeTo.Model;

 

namespace RalbeTo.Xaml
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class busyIndicator : ContentPage
    {
        public busyIndicator() 
        {
            InitializeComponent();
        }
       
    }
}
