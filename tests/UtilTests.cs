/*
 * xUnit tests of the utility types: an encode/decode round trip with a fixed key, Stat.Log's day
 * file, palette interpolation and reversal, mapping values to jet colors, and value equality of
 * points.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using PRIDALIA.Util.Colors;
using PRIDALIA.Util.Point;
using Xunit;

namespace PRIDALIA.Util.Tests
{
    public class UtilTests
    {
        [Fact]
        public void EncryptEncodesDesHexAndDecodesBack()
        {
            // A fixed expected hex string for a known input and key, checked in both directions.
            Assert.Equal("6F9739D18F48766A", Encrypt.Encode("hello", "keykeyke"));
            Assert.Equal("hello", Encrypt.Decode("6F9739D18F48766A", "keykeyke"));
            // Non-ASCII text must survive the round trip.
            Assert.Equal("中文", Encrypt.Decode(Encrypt.Encode("中文", "keykeyke"), "keykeyke"));
        }

        [Fact]
        public void StatLogAppendsRowToDayFile()
        {
            // A unique tool name makes a fresh day file, so it must hold exactly one line.
            var tool = "test" + Guid.NewGuid().ToString("N");
            Stat.Log(tool, "1.2", "someone", 3, "m");
            // The log sits four directories above the base directory, named tool-stat-yyyyMMdd.csv
            // for today.
            var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"..\..\..\..\log", tool + "-stat-" + DateTime.Now.ToString("yyyyMMdd") + ".csv");
            var fields = File.ReadAllLines(path).Single().Split(',');
            File.Delete(path);
            Assert.Equal(new[] { tool, "1.2", "someone", "3", "m" }, fields.Skip(1));
            // The first field must parse as a date, or this throws and fails the test.
            DateTime.Parse(fields[0]);
        }

        [Fact]
        public void ColorPaletteInterpolatesAndReverses()
        {
            // Three steps from black to (200,100,0) put the midpoint at (100,50,0).
            var palette = ColorPalette.Interpolate(3, Color.FromArgb(0, 0, 0), Color.FromArgb(200, 100, 0));
            Assert.Equal(new[] { Color.FromArgb(0, 0, 0), Color.FromArgb(100, 50, 0), Color.FromArgb(200, 100, 0) }, palette.Colors);
            Assert.Equal(palette.Colors.Reverse(), palette.Reverse().Colors);
            // A palette of size 1 holds only the first color.
            Assert.Equal(new[] { Color.Red }, ColorPalette.Interpolate(1, Color.Red, Color.Blue).Colors);
        }

        [Fact]
        public void GradientColorMapsValuesOnJet()
        {
            // Values below 0 or above 100 clamp to the first or last jet color.
            var gradient = new GradientColor(0, 100);
            Assert.Equal(Color.FromArgb(0, 0, 128), gradient.GetColor(0));
            Assert.Equal(Color.FromArgb(0, 0, 128), gradient.GetColor(-10));
            Assert.Equal(Color.FromArgb(128, 0, 0), gradient.GetColor(100));
            Assert.Equal(Color.FromArgb(128, 0, 0), gradient.GetColor(150));
            // 50 falls near the fifth of the nine jet stops, (128,255,128). So G must be 255,
            // while R and B are checked only within a range.
            var middle = gradient.GetColor(50);
            Assert.Equal(255, middle.G);
            Assert.InRange(middle.R, 100, 160);
            Assert.InRange(middle.B, 100, 160);
        }

        [Fact]
        public void PointsAreEqualByValue()
        {
            // Equal coordinates collapse in the set, while (2,1) differs from (1,2).
            var set = new HashSet<Int2D> { new Int2D(1, 2), new Int2D(1, 2) };
            Assert.Single(set);
            set.Add(new Int2D(2, 1));
            Assert.Equal(2, set.Count);

            Assert.True(new Float2D(1.5f, 2).Equals((object)new Float2D(1.5f, 2)));
            Assert.Equal("(1.5,2)", new Float2D(1.5f, 2).ToString());
        }
    }
}
