/*
 * A mutable 2D point over any value type, compared by coordinate values rather than by reference.
 * Equality and hashing read only X and Y, so the Tag fields added by Int2D and Float2D are
 * ignored.
 */
using System;
using System.Drawing;

namespace PRIDALIA.Util.Point
{
    public class Point2D_T<T> : IEquatable<Point2D_T<T>> where T : struct
    {
        private T x;
        public T X
        {
            get { return x; }
            set { x = value; }
        }

        private T y;
        public T Y
        {
            get { return y; }
            set { y = value; }
        }

        public Point2D_T()
        {
        }

        public Point2D_T(T x, T y)
        {
            this.x = x;
            this.y = y;
        }

        public override string ToString()
        {
            return String.Format("({0},{1})", x, y);
        }

        /// <summary>
        /// 比较两个点是否相等
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Equals(Point2D_T<T> other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }
            return x.Equals(other.x) && y.Equals(other.y);
        }

        /// <summary>
        /// 比较两个点是否相等
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(Object obj)
        {
            // The is test accepts subclasses and rejects null, so an Int2D equals a Point2D_T<int>
            // with the same coordinates.
            if (!(obj is Point2D_T<T>))
            {
                return false;
            }
            return Equals((Point2D_T<T>)obj);
        }

        public override int GetHashCode()
        {
            // XOR makes swapped coordinates collide: for int, (1,2) and (2,1) both hash to 3.
            // Because X and Y are settable, a point must not change while it is a dictionary or
            // set key.
            return x.GetHashCode() ^ y.GetHashCode();
        }
    }
}
