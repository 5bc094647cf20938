/*
 * Posts files and fields to the server as a multipart form, with the user's ID and access token
 * in the headers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace RALVEBEX.Utils
{
    public static class ResUploader
    {
        /// <summary>
        /// One file part: its raw bytes, the filename written into the part header, and the
        /// Content-Type given for it.
        /// </summary>
        public class FileParameter
        {
            public byte[] File;
            public string FileName;
            public string ContentType;

            public FileParameter(byte[] file, string fileName, string contentType)
            {
                File = file;
                FileName = fileName;
                ContentType = contentType;
            }
        }

        /// <summary>
        /// Blocking call: the whole body is built in memory first so its length is known.
        /// GetResponse throws WebException for error status codes, and the caller owns and must
        /// dispose the returned response.
        /// </summary>
        public static HttpWebResponse MultipartFormPost(string url, string userAgent, Dictionary<string, object> postParameters, string userId, string accessToken)
        {
            // Ten dashes plus the GUID's 32 hex digits, a delimiter very unlikely to occur inside
            // file data.
            string boundary = "----------" + Guid.NewGuid().ToString("N");
            byte[] body = GetMultipartFormData(postParameters, boundary);

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.ContentType = "multipart/form-data; boundary=" + boundary;
            request.UserAgent = userAgent;
            // Must equal the number of bytes written below, which holds because the same array is
            // written whole.
            request.ContentLength = body.Length;
            request.Headers["userId"] = userId;
            request.Headers["Access-Token"] = accessToken;
            using (Stream requestStream = request.GetRequestStream())
            {
                requestStream.Write(body, 0, body.Length);
            }
            return (HttpWebResponse)request.GetResponse();
        }

        static byte[] GetMultipartFormData(Dictionary<string, object> postParameters, string boundary)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                foreach (KeyValuePair<string, object> param in postParameters)
                {
                    // Each part opens with two dashes and the boundary; the key goes into the
                    // quoted name as it is, without escaping.
                    string header = $"--{boundary}\r\nContent-Disposition: form-data; name=\"{param.Key}\"";
                    if (param.Value is FileParameter file)
                    {
                        header += $"; filename=\"{file.FileName}\"\r\nContent-Type: {file.ContentType}\r\n\r\n";
                        Write(stream, header);
                        stream.Write(file.File, 0, file.File.Length);
                    }
                    else
                    {
                        // Non-file values go in through string conversion after the blank line
                        // ending the headers; a null value adds nothing after it.
                        Write(stream, header + "\r\n\r\n" + param.Value);
                    }
                    // CRLF ends every part so that the next delimiter starts on its own line.
                    Write(stream, "\r\n");
                }
                // The closing delimiter carries two trailing dashes. With boundary B and one field
                // x = 1 the body is --B, then the Content-Disposition line for name "x", a blank
                // line, 1, then --B--, each line ending in CRLF; an empty dictionary gives only
                // --B-- and CRLF.
                Write(stream, $"--{boundary}--\r\n");
                return stream.ToArray();
            }
        }

        static void Write(Stream stream, string text)
        {
            // Headers and text values are encoded as UTF-8, while file bytes are written
            // unchanged.
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
