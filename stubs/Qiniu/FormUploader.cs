// Stand-in for the Qiniu storage SDK (Qiniu): a form upload that posts one file to a given URL.
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace Qiniu
{
    public class HttpResult
    {
        public int Code;
        public string Text;
    }

    public class FormUploader
    {
        private static readonly HttpClient Client = new HttpClient(new SocketsHttpHandler { UseProxy = false });

        /// <summary>POSTs multipart form data: field "key" and the file's bytes as "file". Code is -1 when nothing answered.</summary>
        public static async Task<HttpResult> UploadFile(string url, string localFile, string key)
        {
            try
            {
                using (MultipartFormDataContent form = new MultipartFormDataContent())
                {
                    form.Add(new StringContent(key), "key");
                    form.Add(new ByteArrayContent(await File.ReadAllBytesAsync(localFile)), "file", Path.GetFileName(localFile));
                    using (HttpResponseMessage answer = await Client.PostAsync(url, form))
                    {
                        return new HttpResult { Code = (int)answer.StatusCode, Text = await answer.Content.ReadAsStringAsync() };
                    }
                }
            }
            catch (System.Exception e)
            {
                return new HttpResult { Code = -1, Text = e.Message };
            }
        }
    }
}
