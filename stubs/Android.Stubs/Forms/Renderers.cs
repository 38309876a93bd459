// Stands in for the renderer classes of Xamarin.Forms.Platform.Android that the app's renderers derive
// from: a renderer holds its Forms element and a native control that keeps what is set on it; nothing
// is drawn on this platform.
using System;

namespace Xamarin.Forms.Platform.Android
{
    /// <summary>
    /// Renderers here keep only their element and a native control. SetElement raises
    /// OnElementChanged with the old and new element, and ViewRenderer calls CreateNativeControl
    /// for the first non-null element. The real renderers also track the element's property
    /// changes, lay out and draw, which these do not.
    /// </summary>
    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement)
        {
            OldElement = oldElement;
            NewElement = newElement;
        }

        public TElement OldElement { get; }

        public TElement NewElement { get; }
    }

    public abstract class VisualElementRenderer<TElement> : global::Android.Views.ViewGroup where TElement : VisualElement
    {
        protected VisualElementRenderer(global::Android.Content.Context context) : base(context)
        {
        }

        public TElement Element { get; private set; }

        /// <summary>Gives the renderer its element; OnElementChanged follows.</summary>
        public void SetElement(VisualElement element)
        {
            TElement old = Element;
            Element = (TElement)element;
            OnElementChanged(new ElementChangedEventArgs<TElement>(old, Element));
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e)
        {
        }
    }

    public abstract class ViewRenderer<TView, TNativeView> : VisualElementRenderer<TView>
        where TView : global::Xamarin.Forms.View
        where TNativeView : global::Android.Views.View
    {
        protected ViewRenderer(global::Android.Content.Context context) : base(context)
        {
        }

        public TNativeView Control { get; private set; }

        protected void SetNativeControl(TNativeView control)
        {
            Control = control;
        }

        protected abstract TNativeView CreateNativeControl();

        /// <summary>Creates the native control when the first element arrives.</summary>
        protected override void OnElementChanged(ElementChangedEventArgs<TView> e)
        {
            if (e.NewElement != null && Control == null)
                SetNativeControl(CreateNativeControl());
            base.OnElementChanged(e);
        }
    }

    public class FormsEditText : global::Android.Widget.EditText
    {
        public FormsEditText(global::Android.Content.Context context) : base(context)
        {
        }
    }

    public class EntryRenderer : ViewRenderer<Entry, FormsEditText>
    {
        public EntryRenderer() : base(global::Xamarin.Forms.Forms.Context)
        {
        }

        protected override FormsEditText CreateNativeControl()
        {
            return new FormsEditText(Context);
        }
    }

    public class PickerRenderer : ViewRenderer<Picker, global::Android.Widget.EditText>
    {
        public PickerRenderer() : base(global::Xamarin.Forms.Forms.Context)
        {
        }

        protected override global::Android.Widget.EditText CreateNativeControl()
        {
            return new global::Android.Widget.EditText(Context);
        }
    }

    public class DatePickerRenderer : ViewRenderer<DatePicker, global::Android.Widget.EditText>
    {
        public DatePickerRenderer() : base(global::Xamarin.Forms.Forms.Context)
        {
        }

        protected override global::Android.Widget.EditText CreateNativeControl()
        {
            return new global::Android.Widget.EditText(Context);
        }
    }

    public class ButtonRenderer : ViewRenderer<Button, global::Android.Widget.Button>
    {
        public ButtonRenderer() : base(global::Xamarin.Forms.Forms.Context)
        {
        }

        protected override global::Android.Widget.Button CreateNativeControl()
        {
            return new global::Android.Widget.Button(Context);
        }
    }
}
