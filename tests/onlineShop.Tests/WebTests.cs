using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text.RegularExpressions;
using MySql.Data.MySqlClient;
using Xunit;

namespace onlineShop.Tests
{
    /// <summary>
    /// Over HTTP against the web shop started the README's way (SHOP_URL), with fresh values each run.
    /// </summary>
    public class WebTests
    {
        static readonly string Site = Environment.GetEnvironmentVariable("SHOP_URL") ?? "http://127.0.0.1:8080";
        readonly HttpClient client = new HttpClient { BaseAddress = new Uri(Site) };
        readonly string fresh = Guid.NewGuid().ToString("N").Substring(0, 10);

        string Get(string path)
        {
            var response = client.GetAsync(path).Result;
            Assert.Equal(200, (int)response.StatusCode);
            return response.Content.ReadAsStringAsync().Result;
        }

        HttpResponseMessage Post(string path, HttpContent content) => client.PostAsync(path, content).Result;

        HttpResponseMessage Post(string path, params string[] pairs)
        {
            var form = new List<KeyValuePair<string, string>>();
            for (int i = 0; i < pairs.Length; i += 2) form.Add(new KeyValuePair<string, string>(pairs[i], pairs[i + 1]));
            return Post(path, new FormUrlEncodedContent(form));
        }

        static object Query(string sql, params object[] values)
        {
            using (var connection = new MySqlConnection("server=127.0.0.1;database=storedata;uid=shop;pwd=shop;SslMode=None"))
            using (var command = new MySqlCommand(sql, connection))
            {
                for (int i = 0; i < values.Length; i++) command.Parameters.AddWithValue("@p" + i, values[i]);
                connection.Open();
                return command.ExecuteScalar();
            }
        }

        HttpResponseMessage Register(string email, string password) => Post("/Admin/registration1", "Name", "N" + fresh, "Email", email, "Password", password);

        void LogIn(string email, string password) => Post("/Home/Login1", "Email", email, "Password", password);

        void LogInAsAdmin(string email)
        {
            Register(email, "pw");
            Query("UPDATE Users SET Type = 'admin' WHERE Email = @p0", email);
            LogIn(email, "pw");
        }

        [Fact]
        public void PagesRender()
        {
            foreach (var page in new[] { "/", "/Home/About", "/Home/Contact", "/Home/Login", "/Admin/registration", "/Admin/updation",
                "/Catagory/iphone", "/Catagory/OppO", "/Catagory/htc", "/Catagory/blackberry", "/Catagory/Samsung", "/Catagory/Motorolla" })
                Assert.Contains("</html>", Get(page));
        }

        [Fact]
        public void RegistrationStoresAUserWhoseAddressValidEmailThenReportsTaken()
        {
            var email = fresh + "@shop.test";
            Assert.Equal("true", Get("/Home/validEmail?email=" + email));
            Assert.EndsWith("/Admin/registration", Register(email, "pw").RequestMessage.RequestUri.AbsolutePath);
            Assert.Equal("false", Get("/Home/validEmail?email=" + email));
            Assert.Equal("user", Query("SELECT Type FROM Users WHERE Email = @p0", email));
        }

        [Fact]
        public void LoginWithTheRightPasswordShowsTheNameAndAWrongOneDoesNot()
        {
            var email = fresh + "@shop.test";
            Register(email, "right");
            LogIn(email, "wrong");
            Assert.DoesNotContain("N" + fresh, Get("/"));
            LogIn(email, "right");
            Assert.Contains("Hello, N" + fresh, Get("/"));
        }

        [Fact]
        public void LogoutClearsTheName()
        {
            var email = fresh + "@shop.test";
            Register(email, "pw");
            LogIn(email, "pw");
            Assert.Contains("Hello, N" + fresh, Get("/"));
            Assert.DoesNotContain("N" + fresh, Get("/Home/logout"));
        }

        HttpResponseMessage Upload(string fileName, byte[] picture) => Post("/Admin/AddNewProduct", new MultipartFormDataContent
        {
            { new StringContent("iphone"), "company" }, { new StringContent("M" + fresh), "model" }, { new StringContent("999"), "price" },
            { new ByteArrayContent(picture), "file", fileName }
        });

        /// <summary>
        /// Uploads an iphone with a picture as an admin and returns its id read from the catalogue's cart link.
        /// </summary>
        string AddIphone(string email)
        {
            var picture = new byte[] { 137, 80, 78, 71, 1, 2, 3 };
            LogInAsAdmin(email);
            Assert.EndsWith("/Admin/updation", Upload(fresh + ".png", picture).RequestMessage.RequestUri.AbsolutePath);
            Assert.Equal(picture, client.GetByteArrayAsync("/Content/files/" + fresh + ".png").Result);
            var page = Get("/Catagory/iphone");
            Assert.Contains("<img src=\"/Content/files/" + fresh + ".png\" alt=\"M" + fresh + "\"", page);
            return Regex.Match(page, "M" + fresh + "</b> 999\\s*<a href=\"/Catagory/AddToCart\\?pid=(\\d+)&amp;uid=\\d+\"").Groups[1].Value;
        }

        [Fact]
        public void UploadStoresThePictureAndThePhoneAppearsInTheCatalogue()
        {
            Assert.EndsWith("/Home/Login", Upload(fresh + ".png", new byte[] { 1 }).RequestMessage.RequestUri.AbsolutePath);
            Assert.Equal(0L, Query("SELECT COUNT(*) FROM phones WHERE model = @p0", "M" + fresh));
            Assert.NotEmpty(AddIphone(fresh + "@shop.test"));
            Upload(fresh + ".txt", new byte[] { 1 });
            Assert.Equal(1L, Query("SELECT COUNT(*) FROM phones WHERE model = @p0", "M" + fresh));
        }

        [Fact]
        public void AddToCartStoresACartRowForTheLoggedInUserAndEndsOnAPage()
        {
            var email = fresh + "@shop.test";
            var pid = AddIphone(email);
            var uid = Query("SELECT Id FROM Users WHERE Email = @p0", email);
            Get("/Home/logout");
            Register("b" + email, "pw");
            LogIn("b" + email, "pw");
            Assert.Contains("</html>", Get($"/Catagory/AddToCart?pid={pid}&uid={uid}"));
            Assert.Equal(0L, Query("SELECT COUNT(*) FROM Carts WHERE Pid = @p0 AND Uid = @p1", pid, uid));
            Assert.Equal(1L, Query("SELECT COUNT(*) FROM Carts WHERE Pid = @p0 AND Uid = @p1", pid, Query("SELECT Id FROM Users WHERE Email = @p0", "b" + email)));
        }

        [Fact]
        public void OppOAddStoresThePhoneForAnAdminOnly()
        {
            Assert.EndsWith("/Home/Login", Post("/Catagory/OppOadd", "company", "OppO", "model", "R" + fresh, "price", "450").RequestMessage.RequestUri.AbsolutePath);
            Assert.Equal(0L, Query("SELECT COUNT(*) FROM phones WHERE model = @p0", "R" + fresh));
            LogInAsAdmin(fresh + "@shop.test");
            var response = Post("/Catagory/OppOadd", "company", "OppO", "model", "R" + fresh, "price", "450");
            Assert.Equal(200, (int)response.StatusCode);
            Assert.Equal(450, Query("SELECT price FROM phones WHERE company = 'OppO' AND model = @p0", "R" + fresh));
        }
    }
}
