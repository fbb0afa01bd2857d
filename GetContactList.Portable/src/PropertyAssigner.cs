/*
 * XAML markup extension that finds the property it is applied to, learns that property's type and
 * returns ResolveValue's result converted to that type. The target comes from IProvideValueTarget:
 * inside a Style Setter it is the Setter's BindableProperty, otherwise the target property as
 * either a BindableProperty or a CLR PropertyInfo. The fields hold one value slot per size class
 * and a table mapping pixel resolutions to size classes.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Internals;
using Xamarin.Essentials;

using GetContactList.Portable;
using GetContactList.Portable.Markups;

internal sealed partial class PropertyAssigner : IMarkupExtension
{
    /// <summary>
    /// One slot per size class, each starting as null.
    /// </summary>
    public Dictionary<eScreenSizes, object> ValuesBySize = new Dictionary<eScreenSizes, object> {
        { eScreenSizes.ExtraSmall, null },
        { eScreenSizes.Small, null },
        { eScreenSizes.Medium, null },
        { eScreenSizes.Large, null },
        { eScreenSizes.ExtraLarge, null }
    };
    /// <summary>
    /// Static, so any value stored here is shared by every instance.
    /// </summary>
    private static eScreenSizes? s_screenSize = null;

    /// <summary>
    /// Width-by-height pixel pairs mapped to size classes; each orientation is a separate entry, so
    /// 480x800 and 800x480 are both ExtraSmall, while 540x960 is Medium but 960x540 is Small.
    /// </summary>
    public static List<ScreenInfo> Screens = new List<ScreenInfo> {
        new ScreenInfo( 800, 480, eScreenSizes.ExtraSmall ),
        new ScreenInfo( 854, 480, eScreenSizes.ExtraSmall ),
        new ScreenInfo( 480, 800, eScreenSizes.ExtraSmall ),
        new ScreenInfo( 960, 540, eScreenSizes.Small ),
        new ScreenInfo( 480, 854, eScreenSizes.Small ),
        new ScreenInfo( 1280, 768, eScreenSizes.Medium ),
        new ScreenInfo( 1280, 720, eScreenSizes.Medium ),
        new ScreenInfo( 540, 960, eScreenSizes.Medium ),
        new ScreenInfo( 1280, 800, eScreenSizes.Medium ),
        new ScreenInfo( 1920, 1080, eScreenSizes.Medium ),
        new ScreenInfo( 720, 1280, eScreenSizes.Large ),
        new ScreenInfo( 2560, 1440, eScreenSizes.Large ),
        new ScreenInfo( 1080, 1920, eScreenSizes.Large ),
        new ScreenInfo( 2778, 1284, eScreenSizes.Large ), // iPhone 13 Pro Max
        new ScreenInfo( 1440, 2560, eScreenSizes.Large ),
        new ScreenInfo( 2340, 1080, eScreenSizes.Large ),
        new ScreenInfo( 2280, 1080, eScreenSizes.Large ),
        new ScreenInfo( 2160, 1080, eScreenSizes.Large ),
        new ScreenInfo( 2400, 1080, eScreenSizes.Large ),
        new ScreenInfo( 1440, 2960, eScreenSizes.Large ),
        new ScreenInfo( 2408, 1080, eScreenSizes.ExtraLarge ),
        new ScreenInfo( 3040, 1440, eScreenSizes.ExtraLarge ),
        new ScreenInfo( 3088, 1440, eScreenSizes.ExtraLarge ),
        new ScreenInfo( 3200, 1440, eScreenSizes.ExtraLarge ),
        new ScreenInfo( 2048, 2732, eScreenSizes.ExtraLarge ),
    };

    public PropertyAssigner()
    {
    }

    public object ProvideValue(IServiceProvider serviceProvider)
    {
        // A null serviceProvider yields null here and so ends in the ArgumentException below.
        var provideValueTarget = serviceProvider?.GetService<IProvideValueTarget>();

        if (provideValueTarget == null)
        {
            throw new ArgumentException();
        }

        BindableProperty property = null;
        PropertyInfo propertyInfo = null;

        // A Setter is not itself the property's owner, so the property comes from the Setter and
        // propertyInfo stays null on this path.
        if (provideValueTarget.TargetObject is Setter setter)
        {
            property = setter.Property;
        }
        else
        {
            property = provideValueTarget.TargetProperty as BindableProperty;
            propertyInfo = provideValueTarget.TargetProperty as PropertyInfo;
        }

        Type returnType = property != null ? property.ReturnType : null;
        // The BindableProperty's type wins; the PropertyInfo is the fallback, and if neither gives
        // a type, for example a Setter with no Property, the extension throws.
        if (returnType is null)
        {
            returnType = propertyInfo?.PropertyType;
            if (returnType is null)
            {
                throw new InvalidOperationException("Resolved return type cannot be null");
            }
        }

        // ConvertTo also receives the BindableProperty, which is null when the target was a plain
        // CLR property.
        return this.ResolveValue(serviceProvider).ConvertTo(returnType, property);
    }
}
