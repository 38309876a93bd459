/*
 * Builds a list row in code and returns it as a plain object: a 75-unit-high ViewCell whose grid
 * shows an item's name beside three switches bound to the item's inUse, NewB and RepairB values.
 * Each switch is enabled by the same editable value. Only the first switch is wired to
 * Ava_Toggled, so changes to the other two reach the item through their bindings alone.
 */
using System.ComponentModel;
using TaskStatus = System.Threading.Tasks.TaskStatus;
using System.Threading.Tasks;
using System.Linq.Expressions;

using System.Diagnostics;


using SiaqodbSyncProvider;

using Xamarin.Forms;
using Switch = Xamarin.Forms.Switch;
using Edit = Xamarin.Forms.Editor;

using Xamarin.Forms.Xaml;

namespace RalbeTo.Xaml
{
	public partial class tbImpactShoper : CarouselPage
	{
        public object LoadDataTemplate()
        {
        ViewCell cell = new Xamarin.Forms.ViewCell()
            {
                Height = 75
            };
            Label name1 = new Label();
            Grid grid1 = new Grid() { Margin = new Thickness(0,0,0,0) };
            // Star widths split the row 40:20:20:20, so on a 400-unit-wide cell the name column
            // gets 160 and each switch column 80.
            grid1.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(40, GridUnitType.Star) });
            grid1.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(20, GridUnitType.Star) });
            grid1.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(20, GridUnitType.Star) });
            grid1.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(20, GridUnitType.Star) });

            // A binding with no Source resolves against the cell's BindingContext, which is the
            // item the row shows.
            name1.SetBinding(Label.TextProperty, new Binding("investmentname"));
            name1.FontSize = 16;
            name1.TextColor = Color.White;
            name1.Margin = new Thickness(10,0,0,0);
            name1.LineBreakMode = LineBreakMode.WordWrap;
            name1.HorizontalOptions = LayoutOptions.StartAndExpand;
            name1.VerticalOptions = LayoutOptions.CenterAndExpand;

            var ava = new Switch();
            // Because IsToggled is bound, Ava_Toggled also runs when the binding pushes a new
            // inUse value into the switch, not only when the user flips it.
            ava.SetBinding(Switch.IsToggledProperty, new Binding("inUse"));
            grid1.Children.Add(ava, 1, 0);
            ava.SetBinding(Switch.IsEnabledProperty, new Binding("editable"));

            ava.HorizontalOptions = LayoutOptions.Center;
            ava.Toggled += Ava_Toggled;

            var newa = new Switch();
            newa.SetBinding(Switch.IsToggledProperty, new Binding("NewB"));
            grid1.Children.Add(newa, 2, 0);
			newa.SetBinding(Switch.IsEnabledProperty, new Binding("editable"));
            newa.HorizontalOptions = LayoutOptions.Center;
            var rep = new Switch();
            rep.SetBinding(Switch.IsToggledProperty, new Binding("RepairB"));
            grid1.Children.Add(rep, 3, 0);
			rep.SetBinding(Switch.IsEnabledProperty, new Binding("editable"));
            rep.HorizontalOptions = LayoutOptions.Center;

            grid1.Children.Add(name1, 0, 0);

            cell.View = grid1;
            return cell;
        }
    }
}
