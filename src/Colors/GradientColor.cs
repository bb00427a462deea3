/*
 * Maps a number to a color by placing it proportionally between a start and an end value and
 * picking the matching entry of a Jet palette requested with colorSteps colors.
 */
using System;
using System.Drawing;

namespace PRIDALIA.Util.Colors
{
    /// <summary>
    /// 梯度颜色计算器
    /// </summary>
    public class GradientColor
    {
        private double startValue;

        private double endValue;

        private ColorPalette palette;

        private int colorSteps = 200;

        /// <summary>
        /// 初始化梯度颜色类
        /// </summary>
        /// <param name="startValue">起始值</param>
        /// <param name="endValue">结束值</param>
        public GradientColor(double startValue, double endValue)
        {
            this.startValue = startValue;
            this.endValue = endValue;
            this.palette = ColorPalettes.Jet(colorSteps);
        }

        /// <summary>
        /// 根据差值获取颜色
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public Color GetColor(double value)
        {
            double ratio = (value - startValue) / (endValue - startValue);
            // With start 0, end 100 and 200 steps, value 50 gives round(100)-1 = 99; value 0 gives
            // -1, clamped to 0, and values beyond either end clamp to the first or last index.
            int index = (int)Math.Round(ratio * colorSteps) - 1;
            if (index < 0)
            {
                index = 0;
            }
            else if (index >= colorSteps)
            {
                index = colorSteps - 1;
            }
            return palette.Colors[index];
        }
    }
}
