using System;
using System.Globalization;

namespace CydeTec.Core.Web
{
    /// <summary>
    /// An RGB colour written as hex text, "#RRGGBB" (the leading '#' and the short "#RGB" form
    /// are accepted on input). A null or empty text stands for "no colour" and stays so.
    /// </summary>
    public class HexColor
    {
        private readonly byte[] _rgb;

        private HexColor(byte[] rgb)
        {
            _rgb = rgb;
        }

        public static HexColor Create(string hex)
        {
            if (string.IsNullOrEmpty(hex))
                return new HexColor(null);

            var digits = hex.Trim().TrimStart('#');
            if (digits.Length == 3)
                digits = string.Concat(digits[0], digits[0], digits[1], digits[1], digits[2], digits[2]);
            if (digits.Length != 6)
                throw new ArgumentException(string.Format("'{0}' is not a hex colour.", hex), "hex");

            var rgb = new byte[3];
            for (var i = 0; i < 3; i++)
            {
                if (!byte.TryParse(digits.Substring(i * 2, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out rgb[i]))
                    throw new ArgumentException(string.Format("'{0}' is not a hex colour.", hex), "hex");
            }
            return new HexColor(rgb);
        }

        /// <summary>
        /// Moves each channel the given percentage of the way towards white: 50 turns #000000
        /// into #808080, 100 gives white.
        /// </summary>
        public HexColor ShadeLighter(int percent)
        {
            if (_rgb == null)
                return this;

            var rgb = new byte[3];
            for (var i = 0; i < 3; i++)
                rgb[i] = (byte)Math.Round(_rgb[i] + (255 - _rgb[i]) * percent / 100d, MidpointRounding.AwayFromZero);
            return new HexColor(rgb);
        }

        public override string ToString()
        {
            return _rgb == null ? null : string.Format("#{0:X2}{1:X2}{2:X2}", _rgb[0], _rgb[1], _rgb[2]);
        }
    }
}
