using System.Drawing;

namespace PRIDALIA.Util.Colors
{
    /// <summary>
    /// Predefined color palettes used in heat maps.
    /// </summary>
    public static class ColorPalettes
    {
        #region ColorPalettes implementation

        /// <summary>
        /// Creates a new instance of the <see cref="ColorPalette"/> class containing the jet color map: dark blue, blue, cyan, yellow, red, dark red.
        /// </summary>
        /// <param name="paletteSize">Number of colors in the palette.</param>
        /// <returns>A new instance of the <see cref="ColorPalette"/> class containing the jet colors interpolated over <paramref name="paletteSize"/> steps.</returns>
        public static ColorPalette Jet(int paletteSize)
        {
            return ColorPalette.Interpolate(paletteSize,
                Color.FromArgb(0, 0, 128),
                Color.FromArgb(0, 0, 255),
                Color.FromArgb(0, 128, 255),
                Color.FromArgb(0, 255, 255),
                Color.FromArgb(128, 255, 128),
                Color.FromArgb(255, 255, 0),
                Color.FromArgb(255, 128, 0),
                Color.FromArgb(255, 0, 0),
                Color.FromArgb(128, 0, 0));
        }

        #endregion
    }
}
