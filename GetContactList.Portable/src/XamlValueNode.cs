using System;
using System.Reflection;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using GetContactList.Portable.Markups;

namespace GetContactList.Portable
{
    /// <summary>
    /// Gives the value set for the device's idiom, else Default, converted to the target
    /// property's type.
    /// </summary>
    public class XamlValueNode : IMarkupExtension
    {
        public object Default { get; set; }
        public object Phone { get; set; }
        public object Tablet { get; set; }
        public object Desktop { get; set; }
        public object TV { get; set; }
        public object Watch { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            var provideValueTarget = (IProvideValueTarget)serviceProvider.GetService(typeof(IProvideValueTarget));
            var property = provideValueTarget.TargetProperty as BindableProperty;
            Type returnType = property?.ReturnType ?? (provideValueTarget.TargetProperty as PropertyInfo)?.PropertyType;

            object value;
            switch (Device.Idiom)
            {
                case TargetIdiom.Phone: value = Phone; break;
                case TargetIdiom.Tablet: value = Tablet; break;
                case TargetIdiom.Desktop: value = Desktop; break;
                case TargetIdiom.TV: value = TV; break;
                case TargetIdiom.Watch: value = Watch; break;
                default: value = null; break;
            }

            return (value ?? Default).ConvertTo(returnType, property);
        }
    }
}
