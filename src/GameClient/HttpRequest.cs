/*
 * Runs HTTP GET and POST requests as Unity coroutines over WWW and reports the result through
 * callbacks. Each coroutine waits for the request, then calls the success callback with the
 * response bytes when WWW reports no error, or the fail callback with the error text. The
 * Lua-facing overloads wrap string callbacks so the body arrives decoded as UTF-8 text, while the
 * overloads marked DoNotToLua pass raw bytes. The starter methods hand their coroutine to
 * AppInterface.StartCoroutine, but the two public coroutine methods only return one for the caller
 * to run.
 */
namespace GameClient
{
    using System.Collections;
    using System.Diagnostics;
    using UnityEngine;

    public static class HttpRequest
    {
        /// <summary>
        /// Callback shape for script callers, used for both the decoded response text and the error
        /// message.
        /// </summary>
        public delegate void HttpLuaCallback(string data);
        public static void CreateGetRequest(string url, HttpLuaCallback successCallback, HttpLuaCallback failCallback)
        {
            // Adapter to the byte callback that decodes the body as UTF-8 before it reaches the
            // string callback, so callers that need raw bytes use the byte overloads instead.
            HttpSuccessCallback successCb = delegate (byte[] data)
            {
                string str = System.Text.Encoding.UTF8.GetString(data);
                successCallback(str);
            };
            HttpFailCallback failCb = delegate (string msg)
            {
                failCallback(msg);
            };
            // Returns at once, and the callbacks run on a later frame after the request completes,
            // not during this call.
            AppInterface.StartCoroutine(_CreateGetRequest(url, successCb, failCb));
        }

        /// <summary>
        /// Unlike the GET overload, the failure callback already has the byte API's failure type,
        /// and the wrapper only forwards to it.
        /// </summary>
        public static void CreatePostRequest(string url, WWWForm form, HttpLuaCallback successCallback, HttpFailCallback failCallback)
        {
            HttpSuccessCallback successCb = delegate (byte[] data)
            {
                string str = System.Text.Encoding.UTF8.GetString(data);
                successCallback(str);
            };
            HttpFailCallback failCb = delegate (string msg)
            {
                failCallback(msg);
            };
            AppInterface.StartCoroutine(_CreatePostRequest(url, form, successCb, failCb));
        }

        /// <summary>
        /// 打开浏览器加载URL
        /// </summary>
        /// <param name="url"></param>
        public static void OpenUrlOnDefaultBrowser(string url)
        {
            // Passes the URL to Process.Start as the item to launch, and the returned process is
            // not kept.
            Process.Start(url);
        }

        #region CSharp提供接口

        /// <summary>
        /// Delegates for the C# interface, where success gets the raw response body and failure
        /// gets WWW's error string.
        /// </summary>
        public delegate void HttpSuccessCallback(byte[] data);
        public delegate void HttpFailCallback(string msg);

        /// <summary>
        /// 创建Get请求
        /// </summary>
        /// <param name="url"></param>
        /// <param name="successCallback"></param>
        /// <param name="failCallback"></param>
        [SLua.DoNotToLua]
        public static void CreateGetRequest(string url, HttpSuccessCallback successCallback, HttpFailCallback failCallback)
        {
            // Starts the coroutine with the caller's own callbacks, so no UTF-8 decoding happens.
            AppInterface.StartCoroutine(_CreateGetRequest(url, successCallback, failCallback));
        }

        /// <summary>
        /// 创建Post请求
        /// </summary>
        /// <param name="url"></param>
        /// <param name="form"></param>
        /// <param name="successCallback"></param>
        /// <param name="failCallback"></param>
        [SLua.DoNotToLua]
        public static void CreatePostRequest(string url, WWWForm form, HttpSuccessCallback successCallback, HttpFailCallback failCallback)
        {
            AppInterface.StartCoroutine(_CreatePostRequest(url, form, successCallback, failCallback));
        }
        #endregion


        #region 协程
        /// <summary>
        /// 创建Get请求的协程 - C# 层接口
        /// </summary>
        /// <param name="url"></param>
        /// <param name="successCallback"></param>
        /// <param name="failCallback"></param>
        [SLua.DoNotToLua]
        public static IEnumerator CreateGetRequestCoroutine(System.String url, HttpSuccessCallback successCallback, HttpFailCallback failCallback)
        {
            // Creating the WWW starts the download, but this only runs once whoever starts the
            // returned coroutine first advances it.
            using (WWW www = new WWW(url))
            {
                // Yielding the WWW suspends the coroutine until the download finishes or fails.
                yield return www;

                if (www.error == null)
                {
                    // The callbacks run inside the using block, so the WWW is disposed only after
                    // they return, even if one throws.
                    successCallback(www.bytes);
                }
                else
                {
                    failCallback(www.error);
                }
            }
        }

        /// <summary>
        /// 创建Post请求的协程 - C# 层接口
        /// </summary>
        /// <param name="url"></param>
        /// <param name="form"></param>
        /// <param name="successCallback"></param>
        /// <param name="failCallback"></param>
        [SLua.DoNotToLua]
        public static IEnumerator CreatePostRequestCoroutine(System.String url, WWWForm form, HttpSuccessCallback successCallback, HttpFailCallback failCallback)
        {
            // Passing a form makes WWW send a POST with the form's fields as the body.
            using (WWW www = new WWW(url, form))
            {
                yield return www;

                if (www.error == null)
                {
                    successCallback(www.bytes);
                }
                else
                {
                    failCallback(www.error);
                }
            }
        }

        /// <summary>
        /// 创建Get请求的协程
        /// </summary>
        [SLua.DoNotToLua]
        private static IEnumerator _CreateGetRequest(System.String url, HttpSuccessCallback successCallback, HttpFailCallback failCallback)
        {
            // This private copy is the one the starter methods above pass to
            // AppInterface.StartCoroutine.
            using (WWW www = new WWW(url))
            {
                yield return www;

                if (www.error == null)
                {
                    successCallback(www.bytes);
                }
                else
                {
                    failCallback(www.error);
                }
            }
        }
        /// <summary>
        /// 创建Post请求的协程
        /// </summary>
        private static IEnumerator _CreatePostRequest(System.String url, WWWForm form, HttpSuccessCallback successCallback, HttpFailCallback failCallback)
        {
            using (WWW www = new WWW(url, form))
            {
                yield return www;

                if (www.error == null)
                {
                    successCallback(www.bytes);
                }
                else
                {
                    failCallback(www.error);
                }
            }
        }
        #endregion
    }
}
