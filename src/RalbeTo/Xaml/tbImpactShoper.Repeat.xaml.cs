using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RalbeTo.SQLite;
using RalbeTo.XamarinView;
using RalbeTo.Models;


namespace RalbeTo.Xaml
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class tbImpactShoper : CarouselPage
    {
    }
}
