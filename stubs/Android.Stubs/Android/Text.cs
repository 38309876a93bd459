// Stands in for android.text.InputTypes (Mono.Android's Android.Text).
using System;

namespace Android.Text
{
    [Flags]
    public enum InputTypes
    {
        TextFlagNoSuggestions = 0x80000,
    }
}
