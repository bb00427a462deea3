using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

namespace PRIDALIA.Util.Colors
{
    /// <summary>
    /// A class for representing a palette of colors used in heat maps.
    /// </summary>
    [Serializable]
    public class ColorPalette
    {
        #region ColorPalette implementation

        /// <summary>
        /// Creates an empty instance of the <see cref="ColorPalette"/> class.
        /// </summary>
        public ColorPalette()
        {
            this.Colors = new List<Color>();
        }

        /// <summary>
        /// Creates an instance of the <see cref="ColorPalette"/> class which contains colors from the specifed collection.
        /// </summary>
        /// <param name="colors">The collection whose colors are copied to the new instance of <see cref="ColorPalette"/>.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="colors"/> is null.</exception>
        public ColorPalette(params Color[] colors)
        {
            this.Colors = new List<Color>(colors);
        }

        /// <summary>
        /// Creates an instance of the <see cref="ColorPalette"/> class which contains colors from the specifed collection.
        /// </summary>
        /// <param name="colors">The collection whose colors are copied to the new instance of <see cref="ColorPalette"/>.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="colors"/> is null.</exception>
        public ColorPalette(IEnumerable<Color> colors)
        {
            this.Colors = new List<Color>(colors);
        }

        /// <summary>
        /// Gets a <see cref="List{T}"/> of <see cref="Color"/> objects in this instance of the <see cref="ColorPalette"/>.
        /// </summary>
        public IList<Color> Colors { get; set; }

        /// <summary>
        /// Creates a new instance of the <see cref="ColorPalette"/> class containing colors interpolated between the specified colors.
        /// </summary>
        /// <param name="paletteSize">Number of colors in the palette.</param>
        /// <param name="colors">The array of colors to use as reference for color interpolation.</param>
        /// <returns>A new instance of the <see cref="ColorPalette"/> class containing colors created by interpolating the colors in between the specified colors.</returns>
        public static ColorPalette Interpolate(int paletteSize, params Color[] colors)
        {
            var result = new Color[paletteSize];
            if (paletteSize == 1)
            {
                result[0] = colors[0];
            }
            else
            {
                for (int i = 0; i < paletteSize; i++)
                {
                    var index = (double)i / (paletteSize - 1);

                    var interpIndex = index * (colors.Length - 1);
                    var interpIndexFloor = (int)interpIndex;
                    var interpIndexCeil = (interpIndexFloor + 1 < colors.Length) ? interpIndexFloor + 1 : interpIndexFloor;

                    result[i] = ColorPalette.Interpolate(colors[interpIndexFloor], colors[interpIndexCeil], interpIndex - interpIndexFloor);
                }
            }

            return new ColorPalette(result);
        }

        /// <summary>
        /// Interpolate between two colors.
        /// </summary>
        /// <param name="clr1">Start color.</param>
        /// <param name="clr2">End color.</param>
        /// <param name="t">The interpolation foctor. Must be between [0.0 - 1.0].</param>
        /// <returns>The color at factor <paramref name="t"/> between <paramref name="clr1"/> and <paramref name="clr2"/>.</returns>
        private static Color Interpolate(Color clr1, Color clr2, double t)
        {
            var a = clr1.A * (1.0 - t) + clr2.A * t;
            var r = clr1.R * (1.0 - t) + clr2.R * t;
            var g = clr1.G * (1.0 - t) + clr2.G * t;
            var b = clr1.B * (1.0 - t) + clr2.B * t;

            return Color.FromArgb((byte)a, (byte)r, (byte)g, (byte)b);
        }

        /// <summary>
        /// Creates a new instance of the <see cref="ColorPalette"/> class with the colors of the current instance in reverse order.
        /// </summary>
        /// <returns>A new instance of the <see cref="ColorPalette"/> class containing the colors of the original palette in reverse order.</returns>
        public ColorPalette Reverse()
        {
            return new ColorPalette(this.Colors.Reverse());
        }

        #endregion
    }
}
