/*
 * Holds integer resource identifiers for the app's styles, XML files, drawables and colors, which
 * code reads as Resource.Style.AppTheme, Resource.Drawable.icon and so on. The classes are
 * partial, so they merge with other declarations of Resource. Style and Xml have static
 * constructors that call UpdateIdValues, and private constructors so that they only hold
 * constants.
 */
namespace RBT.Droid
{
    public partial class Resource
    {
        public partial class Style
        {
            public const int AppTheme = 2131427328;
            public const int MyDialogTheme = 2131427329;

            static Style()
            {
                // Runs once, on first use of this class, so referenced libraries see matching
                // identifier values before any are read.
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            /// <summary>
            /// This constructor is private so the class is never instantiated.
            /// </summary>
            private Style()
            {
            }
        }

        /// <summary>
        /// Unlike its siblings, Xml is not partial, so every Xml identifier must be declared here.
        /// </summary>
        public class Xml
        {
            public const int wearable_app_desc = 2131165184;
            /// <summary>
            /// Xml gets the same first-use update as Style. Drawable and Color below have no static
            /// constructor.
            /// </summary>
            static Xml()
            {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Xml()
            {
            }
        }

        public partial class Drawable
        {
            public const int buy = 2130837504;
            public const int calendar = 2130837505;
            public const int custom = 2130837506;
            public const int equipment = 2130837507;
            public const int exercises = 2130837508;
            public const int ic_create_white_24dp = 2130837509;
            public const int ic_delete_white_24dp = 2130837510;
            public const int icon = 2130837511;
            public const int key_down = 2130837512;
            public const int key_up = 2130837513;
            public const int progress = 2130837514;
            public const int quick = 2130837515;
            public const int settings = 2130837516;
        }

        public partial class Color
        {
            public const int colorAccent = 2131558400;
            public const int colorPrimary = 2131558401;
            public const int colorPrimaryDark = 2131558402;
        }
    }
}
