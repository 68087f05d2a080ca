using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace SMS.Tests
{
    // A browser for the programs that ./run.sh start serves: keeps its cookies
    // (the session) and follows redirects.
    public class Web
    {
        public static readonly string Root = Environment.GetEnvironmentVariable("SMS_URL") ?? "http://127.0.0.1:8080";
        readonly HttpClient client;
        public string Url;
        public int Status;
        public bool Strict = true;   // a failing status throws

        public Web()
        {
            client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });
            client.Timeout = TimeSpan.FromMinutes(3);
        }

        // A browser signed in to the school-management program as the seeded administrator.
        public static Web Admin()
        {
            var web = new Web();
            web.Post("/Login/UserLogin", "username", "admin", "password", "Admin@123");
            return web;
        }

        public static string Unique(string prefix)
        {
            return prefix + DateTime.Now.Ticks % 100000000;
        }

        public string Get(string path)
        {
            return Read(client.GetAsync(Root + path).Result);
        }

        public byte[] Download(string path, params string[] fields)
        {
            var response = fields.Length == 0 ? client.GetAsync(Root + path).Result : client.PostAsync(Root + path, Form(fields)).Result;
            Assert.Equal("application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", response.Content.Headers.ContentType.MediaType);
            return response.Content.ReadAsByteArrayAsync().Result;
        }

        static FormUrlEncodedContent Form(string[] fields)
        {
            var form = new List<KeyValuePair<string, string>>();
            for (int i = 0; i < fields.Length; i += 2)
                form.Add(new KeyValuePair<string, string>(fields[i], fields[i + 1]));
            return new FormUrlEncodedContent(form);
        }

        public string Post(string path, params string[] fields)
        {
            return Read(client.PostAsync(Root + path, Form(fields)).Result);
        }

        // A multipart form, with one file when fileField is given.
        public string PostFiles(string path, string[] fields, string fileField, string fileName, byte[] content, string type = null)
        {
            var form = new MultipartFormDataContent();
            for (int i = 0; i < fields.Length; i += 2)
                form.Add(new StringContent(fields[i + 1]), fields[i]);
            if (fileField != null)
            {
                var file = new ByteArrayContent(content);
                if (type != null)
                    file.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(type);
                form.Add(file, fileField, fileName);
            }
            return Read(client.PostAsync(Root + path, form).Result);
        }

        string Read(HttpResponseMessage response)
        {
            Url = response.RequestMessage.RequestUri.AbsolutePath;
            Status = (int)response.StatusCode;
            string body = response.Content.ReadAsStringAsync().Result;
            if (Strict && !response.IsSuccessStatusCode)
                throw new Exception((int)response.StatusCode + " " + Url + "\n" + body);
            return body;
        }
    }
}
