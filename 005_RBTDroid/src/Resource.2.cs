namespace RBT.Droid
{
    public partial class Resource
    {
        public partial class Style
        {
            static Style()
            {
                // Runs once, on first use of this class, so referenced libraries see matching
                // identifier values before any are read.
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Style()
            {
            }
        }

        public class Xml
        {
            public const int wearable_app_desc = 2131165184;
            static Xml()
            {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Xml()
            {
            }
        }
    }
}
