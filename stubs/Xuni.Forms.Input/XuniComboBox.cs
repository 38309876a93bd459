// Stand-in for Xuni.Forms.Input.XuniComboBox (the vendor combo box), built on the Xamarin.Forms
// View. It keeps the selection logic: items from ItemsSource (any IEnumerable, read as it is now),
// display text from DisplayMemberPath (else ToString()), SelectedIndex (-1 = none) driving
// SelectedItem, Text and SelectedIndexChanged. The look-only properties are stored as given.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace Xuni.Forms.Input
{
    public class XuniComboBox : View
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(
            nameof(ItemsSource), typeof(IEnumerable), typeof(XuniComboBox), null,
            propertyChanged: (b, o, n) => ((XuniComboBox)b).SelectedIndex = -1);

        public static readonly BindableProperty DisplayMemberPathProperty = BindableProperty.Create(
            nameof(DisplayMemberPath), typeof(string), typeof(XuniComboBox), null);

        // Out-of-range values mean "nothing selected".
        public static readonly BindableProperty SelectedIndexProperty = BindableProperty.Create(
            nameof(SelectedIndex), typeof(int), typeof(XuniComboBox), -1, BindingMode.TwoWay,
            coerceValue: (b, v) => ((int)v >= 0 && (int)v < ((XuniComboBox)b).Items.Count) ? v : -1,
            propertyChanged: (b, o, n) => ((XuniComboBox)b).OnSelectedIndexChanged((int)n));

        static readonly BindablePropertyKey SelectedItemPropertyKey = BindableProperty.CreateReadOnly(
            nameof(SelectedItem), typeof(object), typeof(XuniComboBox), null);
        public static readonly BindableProperty SelectedItemProperty = SelectedItemPropertyKey.BindableProperty;

        public static readonly BindableProperty TextProperty = BindableProperty.Create(
            nameof(Text), typeof(string), typeof(XuniComboBox), null, BindingMode.TwoWay);

        public static readonly BindableProperty PlaceHolderProperty = BindableProperty.Create(
            nameof(PlaceHolder), typeof(string), typeof(XuniComboBox), null);

        public static readonly BindableProperty IsEditableProperty = BindableProperty.Create(
            nameof(IsEditable), typeof(bool), typeof(XuniComboBox), true);

        public static readonly BindableProperty DropDownModeProperty = BindableProperty.Create(
            nameof(DropDownMode), typeof(DropDownMode), typeof(XuniComboBox), DropDownMode.AboveOrBelow);

        public static readonly BindableProperty DropDownBackgroundColorProperty = BindableProperty.Create(
            nameof(DropDownBackgroundColor), typeof(Color), typeof(XuniComboBox), Color.Default);

        public static readonly BindableProperty SelectionBackgroundColorProperty = BindableProperty.Create(
            nameof(SelectionBackgroundColor), typeof(Color), typeof(XuniComboBox), Color.Default);

        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(
            nameof(TextColor), typeof(Color), typeof(XuniComboBox), Color.Default);

        public static readonly BindableProperty FontSizeProperty = BindableProperty.Create(
            nameof(FontSize), typeof(double), typeof(XuniComboBox), -1.0);

        public event EventHandler SelectedIndexChanged;

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public string DisplayMemberPath
        {
            get => (string)GetValue(DisplayMemberPathProperty);
            set => SetValue(DisplayMemberPathProperty, value);
        }

        public int SelectedIndex
        {
            get => (int)GetValue(SelectedIndexProperty);
            set => SetValue(SelectedIndexProperty, value);
        }

        public object SelectedItem => GetValue(SelectedItemProperty);

        // Shows the selected item's display text after each selection change; may be set freely.
        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public string PlaceHolder
        {
            get => (string)GetValue(PlaceHolderProperty);
            set => SetValue(PlaceHolderProperty, value);
        }

        public bool IsEditable
        {
            get => (bool)GetValue(IsEditableProperty);
            set => SetValue(IsEditableProperty, value);
        }

        public DropDownMode DropDownMode
        {
            get => (DropDownMode)GetValue(DropDownModeProperty);
            set => SetValue(DropDownModeProperty, value);
        }

        public Color DropDownBackgroundColor
        {
            get => (Color)GetValue(DropDownBackgroundColorProperty);
            set => SetValue(DropDownBackgroundColorProperty, value);
        }

        public Color SelectionBackgroundColor
        {
            get => (Color)GetValue(SelectionBackgroundColorProperty);
            set => SetValue(SelectionBackgroundColorProperty, value);
        }

        public Color TextColor
        {
            get => (Color)GetValue(TextColorProperty);
            set => SetValue(TextColorProperty, value);
        }

        public double FontSize
        {
            get => (double)GetValue(FontSizeProperty);
            set => SetValue(FontSizeProperty, value);
        }

        // The display texts of the items, in list order.
        public IList<string> DisplayItems => Items.Select(DisplayText).ToList().AsReadOnly();

        List<object> Items => ItemsSource == null ? new List<object>() : ItemsSource.Cast<object>().ToList();

        string DisplayText(object item)
        {
            if (item == null)
                return null;
            var property = string.IsNullOrEmpty(DisplayMemberPath) ? null : item.GetType().GetProperty(DisplayMemberPath);
            return property == null ? item.ToString() : property.GetValue(item)?.ToString();
        }

        void OnSelectedIndexChanged(int index)
        {
            object item = index >= 0 ? Items[index] : null;
            SetValue(SelectedItemPropertyKey, item);
            Text = item == null ? null : DisplayText(item);
            SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
