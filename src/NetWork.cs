/*
 * Fetches the text at a web address with an HTTP GET. The body is decoded with the response's
 * charset, UTF-8 when it names none. A failed request or an error status gives "".
 */
using System;
using System.Net.Http;

namespace MailSend.Other.Func {
    /// <summary>
    /// 网络辅助
    /// </summary>
    public static class NetWork {
        private static readonly HttpClient Client = new HttpClient();

        /// <summary>
        /// 取指定地址的文本
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static String GetUrlText(String url) {
            try {
                using (var response = Client.GetAsync(url).GetAwaiter().GetResult()) {
                    if (!response.IsSuccessStatusCode) {
                        return String.Empty;
                    }
                    return response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                }
            } catch (Exception) {
                return String.Empty;
            }
        }
    }
}
