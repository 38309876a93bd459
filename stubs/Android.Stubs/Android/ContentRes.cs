// Stands in for android.content.res.Resources (Mono.Android's Android.Content.Res): resource ids are
// looked up in the app's generated Resource class, the one named by its ResourceDesignerAttribute.
using System;
using System.Reflection;
using Android.Runtime;

namespace Android.Content.Res
{
    public class Resources
    {
        public class NotFoundException : Exception
        {
            public NotFoundException(string message) : base(message)
            {
            }
        }

        /// <summary>
        /// The id of resource <paramref name="name"/> of type <paramref name="defType"/> (e.g. "drawable"),
        /// read from the nested class of the app's Resource class (Resource.Drawable); 0 if there is none.
        /// </summary>
        public int GetIdentifier(string name, string defType, string defPackage)
        {
            if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(defType))
                return 0;
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                var designer = assembly.GetCustomAttribute<ResourceDesignerAttribute>();
                if (designer == null || !designer.IsApplication)
                    continue;
                Type resource = assembly.GetType(designer.FullName);
                Type kind = resource?.GetNestedType(char.ToUpperInvariant(defType[0]) + defType.Substring(1));
                FieldInfo field = kind?.GetField(name, BindingFlags.Public | BindingFlags.Static);
                if (field != null && field.FieldType == typeof(int))
                    return (int)field.GetValue(null);
            }
            return 0;
        }
    }
}
