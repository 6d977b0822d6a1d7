/*
 * String checks used by TAnnouncement.
 */
using System;

namespace MailSend.Other.Func {
    /// <summary>
    /// 字符串辅助
    /// </summary>
    public static class CharVal {
        /// <summary>
        /// 为null或空串
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static Boolean NullOrEmpty(String value) {
            return String.IsNullOrEmpty(value);
        }
    }
}
