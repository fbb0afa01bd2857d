/*
 * Holds a screen's height and width, fixed at construction, together with a size category that,
 * unlike the dimensions, can be reassigned later.
 */
namespace GetContactList.Portable.Markups
{
    public class ScreenInfo
    {
        private readonly int height;
        private readonly int width;

        public ScreenInfo(int height, int width, eScreenSizes screenSize)
        {
            this.height = height;
            this.width = width;
            this.ScreenSize = screenSize;
        }


        public int Height => this.height;
        public int Width => this.width;
        public eScreenSizes ScreenSize { get; set; }

    }
}
