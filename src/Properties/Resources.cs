using System.Drawing;

namespace SuperEmailSender.Properties
{
    /// <summary>
    /// The images the designers name. The art is missing, so each is a blank placeholder.
    /// </summary>
    internal static class Resources
    {
        private static Bitmap Blank() => new Bitmap(16, 16);

        internal static Bitmap Untitled_design__20_ => Blank();
        internal static Bitmap Untitled_design__20_1 => Blank();
        internal static Bitmap Untitled_design__21_ => Blank();
        internal static Bitmap Untitled_design__22_ => Blank();
        internal static Bitmap Untitled_design__24_ => Blank();
        internal static Bitmap Untitled_design__26_ => Blank();
        internal static Bitmap emailnotbad => Blank();
        internal static Bitmap iconfinder_new_google_favicon_682665 => Blank();
        internal static Bitmap Copy_of_Cold_System_Blog_Top_Banner__1_ => Blank();
    }
}
