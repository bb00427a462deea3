namespace PRIDALIA.Util.Point
{
    /// <summary>
    /// 精度为Float的二维坐标
    /// </summary>
    public class Float2D : Point2D_T<float>
    {
        /// <summary>
        /// 初始化精度为Float的二维坐标
        /// </summary>
        /// <param name="x">x</param>
        /// <param name="y">y</param>
        public Float2D(float x, float y)
        {
            X = x;
            Y = y;
        }

        /// <summary>
        /// 关联对象，跟Tag不同，这是本类自我定义自用的关联对象
        /// </summary>
        internal object SelfTag { get; set; }

        /// <summary>
        /// 关联对象
        /// </summary>
        public object Tag { get; set; }
    }
}
