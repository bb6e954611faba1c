using System.Collections.Generic;

namespace CALTAVIA.Extensions
{
    /// <summary>
    /// 通用扩展方法
    /// </summary>
    public static class CommonExtensions
    {
        /// <summary>
        /// 对象是否不为空
        /// </summary>
        public static bool IsNotNull(this object obj)
        {
            return obj != null;
        }
        /// <summary>
        /// 把集合复制成列表, 以便用 ForEach 依次处理每个元素
        /// </summary>
        public static List<T> Stream<T>(this IEnumerable<T> source)
        {
            return new List<T>(source);
        }
    }
}
