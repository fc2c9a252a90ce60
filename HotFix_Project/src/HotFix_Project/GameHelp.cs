/*
 * Static helpers for local files, plain HTTP checks and downloads, and UI sound effects. StoryView
 * calls IsFileExist, WebFileExist, HttpDownLoad and ReadFileTxt in that order to fetch a story
 * from disk first. The sound methods are attached as click handlers.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using UnityEngine;

namespace HotFix_Project
{
    public class GameHelp
    {
        public static bool IsFileExist(string localPath)
        {
            FileInfo file = new FileInfo(localPath);
            return file.Exists;
        }

        /// <summary>
        /// Decodes the whole response body as UTF-8 and writes it as text to localUrl, replacing
        /// any file already there; request or write failures throw to the caller.
        /// </summary>
        public static void HttpDownLoad(string serverUrl, string localUrl)
        {
            //创建一个http请求
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(serverUrl);
            //方法
            request.Method = "GET";
            //得到回应
            using (WebResponse response = request.GetResponse())
            {
                //流
                Stream stream = response.GetResponseStream();
                StreamReader reader = new StreamReader(stream, Encoding.UTF8);
                File.WriteAllText(localUrl, reader.ReadToEnd());
            }
        }

        /// <summary>
        /// 检测网络地址是否存在
        /// </summary>
        public static bool WebFileExist(string serverUrl)
        {
            try
            {
                // Only a 200 reply to a HEAD request within 1000 ms counts as present; other
                // status codes, a timeout, a bad URI or any other exception all yield false.
                HttpWebRequest request = WebRequest.CreateDefault(new Uri(serverUrl)) as HttpWebRequest;
                request.Method = "HEAD";
                request.Timeout = 1000;
                using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
                {
                    return response.StatusCode == HttpStatusCode.OK;
                }
            }
            catch
            {
                return false;
            }
        }


        //读取文本文件
        public static string ReadFileTxt(string localPath)
        {
            // After a failed read it logs and returns an empty string, so callers cannot tell a
            // failed read from an empty file.
            string fileTxt = "";
            try
            {
                using (StreamReader  streamReader = new StreamReader(localPath, Encoding.UTF8))
                {
                    fileTxt = streamReader.ReadToEnd();
                }
            }
            catch (Exception)
            {
                Debug.LogError("读取文件失败");
            }
            return fileTxt;
        }
        // 按钮Click音效
        public static  void ClickSound()
        {
            // Each sound helper asks the shared AudioManager for an effect from the "sound" group
            // by clip name.
            AudioManager._Instance.CreateEffectSound("sound", "Click");
        }
        //打开音效
        public static void OpenSound()
        {
            AudioManager._Instance.CreateEffectSound("sound", "打开页面");
        }
        //关闭音效
        public static void CloseSound()
        {
            AudioManager._Instance.CreateEffectSound("sound", "关闭页面");
        }

    }
}
