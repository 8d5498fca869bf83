using System.Globalization;
using Android.Content;
using Android.Graphics;
using Android.Widget;

namespace Ralsavik.Droid
{
    /// <summary>
    /// Colour picker for the colour prompt: the picked colour is typed as #AARRGGBB (or #RRGGBB);
    /// text that is not a colour keeps the last valid one.
    /// </summary>
    public class ColorPickerView : LinearLayout
    {
        readonly EditText _hex;
        Color _color;

        public ColorPickerView(Context context)
            : base(context)
        {
            _hex = new EditText(context);
            AddView(_hex);
        }

        public Color Color
        {
            get
            {
                var text = _hex.Text.TrimStart('#');
                uint argb;
                if ((text.Length == 6 || text.Length == 8) && uint.TryParse(text, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out argb))
                    _color = new Color((int)(text.Length == 6 ? argb | 0xFF000000 : argb));
                return _color;
            }
            set
            {
                _color = value;
                _hex.Text = "#" + value.ToArgb().ToString("X8");
            }
        }
    }
}
