using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace dortavel.geodesy.geosuite
{
    /// <summary>
    /// HTTP helpers of the program (crash report upload).
    /// </summary>
    internal static class WebHelpers
    {
        /// <summary>
        /// Posts the parameters as multipart/form-data: a byte[] value is sent as a file (its file
        /// name is the "filename" parameter when there is one), any other value as a text field.
        /// The program's proxy is used when it is switched on. Returns the server's answer, or
        /// null when there is none.
        /// </summary>
        internal static HttpWebResponse MultipartFormDataPost(string url, string userAgent, Dictionary<string, object> postParameters)
        {
            string boundary = "----------" + DateTime.Now.Ticks.ToString("x");
            byte[] data = GetMultipartFormData(postParameters, boundary);
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = "POST";
                request.ContentType = "multipart/form-data; boundary=" + boundary;
                request.UserAgent = userAgent;
                request.ContentLength = data.Length;
                if (drawing.Properties.Settings.Default.UseProxy)
                {
                    request.Proxy = Program.GetWebProxy();
                }
                using (Stream requestStream = request.GetRequestStream())
                {
                    requestStream.Write(data, 0, data.Length);
                }
                return (HttpWebResponse)request.GetResponse();
            }
            catch (WebException ex)
            {
                return ex.Response as HttpWebResponse;
            }
        }

        private static byte[] GetMultipartFormData(Dictionary<string, object> postParameters, string boundary)
        {
            object fileName;
            postParameters.TryGetValue("filename", out fileName);
            using (MemoryStream stream = new MemoryStream())
            {
                foreach (KeyValuePair<string, object> param in postParameters)
                {
                    string header = "--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + param.Key + "\"";
                    byte[] content = param.Value as byte[];
                    if (content != null)
                    {
                        header += "; filename=\"" + (fileName != null ? fileName.ToString() : param.Key) + "\"\r\nContent-Type: application/octet-stream";
                    }
                    else
                    {
                        content = Encoding.UTF8.GetBytes(Convert.ToString(param.Value));
                    }
                    byte[] head = Encoding.UTF8.GetBytes(header + "\r\n\r\n");
                    stream.Write(head, 0, head.Length);
                    stream.Write(content, 0, content.Length);
                    stream.Write(Encoding.UTF8.GetBytes("\r\n"), 0, 2);
                }
                byte[] footer = Encoding.UTF8.GetBytes("--" + boundary + "--\r\n");
                stream.Write(footer, 0, footer.Length);
                return stream.ToArray();
            }
        }
    }
}
