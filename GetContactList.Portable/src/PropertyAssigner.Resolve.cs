/*
 * Picks one value for the running device from per-size values, a tablet value and a default. The
 * four size properties read and write ValuesBySize, and Normal is stored under
 * eScreenSizes.Medium. ResolveValue works out the screen size on its first call and reuses it on
 * later calls.
 */
using System;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;

using GetContactList.Portable;

internal sealed partial class PropertyAssigner
{
    public object Small { get => ValuesBySize[eScreenSizes.Small]; set => ValuesBySize[eScreenSizes.Small] = value; }
    public object Normal { get => ValuesBySize[eScreenSizes.Medium]; set => ValuesBySize[eScreenSizes.Medium] = value; }
    public object Large { get => ValuesBySize[eScreenSizes.Large]; set => ValuesBySize[eScreenSizes.Large] = value; }
    public object ExtraLarge { get => ValuesBySize[eScreenSizes.ExtraLarge]; set => ValuesBySize[eScreenSizes.ExtraLarge] = value; }
    public object Tablet { get; set; }
    public object Default { get; set; }

    /// <summary>
    /// Tablet wins on a tablet; else the value of this screen's size, else Default, else the
    /// nearest smaller size that has a value, else the nearest larger one.
    /// </summary>
    object ResolveValue(IServiceProvider serviceProvider)
    {
        // The display is matched against Screens by exact pixel width and height, and the result
        // is kept; a display with no match is stored as NotSet.
        if (s_screenSize == null)
        {
            var info = DeviceDisplay.MainDisplayInfo;
            s_screenSize = Screens.FirstOrDefault(s => s.Height == info.Height && s.Width == info.Width)?.ScreenSize ?? eScreenSizes.NotSet;
        }

        if (Tablet != null && Device.Idiom == TargetIdiom.Tablet)
            return Tablet;

        eScreenSizes size = s_screenSize.Value;
        if (ValuesBySize.TryGetValue(size, out object value) && value != null)
            return value;
        if (Default != null)
            return Default;

        // Searches down through the sizes and then up; with size Large and only Small set, Medium
        // is skipped because it is null and Small is returned.
        for (eScreenSizes smaller = size - 1; smaller >= eScreenSizes.ExtraSmall; smaller--)
            if (ValuesBySize[smaller] != null)
                return ValuesBySize[smaller];
        for (eScreenSizes larger = size + 1; larger <= eScreenSizes.ExtraLarge; larger++)
            if (ValuesBySize[larger] != null)
                return ValuesBySize[larger];
        return null;
    }
}
