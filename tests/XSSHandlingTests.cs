using System.IO;
using System.Net;
using System.Text;

namespace HotFix.Tests
{
    /// <summary>Requests to the 006 example site, served on loopback, through the XSSHandling module.</summary>
    public static class XSSHandlingTests
    {
        const string Site = "http://127.0.0.1:18090";

        static int Send(string path, string referer, string contentType, string body, out string answer)
        {
            SampleInstallation.StartSite(SampleInstallation.Stubs + "../BRALAVEL.Solutions.Pages/example", "18090");
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Site + path);
            request.Referer = referer;
            if (body != null)
            {
                request.Method = "POST";
                request.ContentType = contentType;
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                using (Stream stream = request.GetRequestStream())
                    stream.Write(bytes, 0, bytes.Length);
            }
            HttpWebResponse response;
            try { response = (HttpWebResponse)request.GetResponse(); }
            catch (WebException ex) { response = (HttpWebResponse)ex.Response; }
            using (response)
            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
            {
                answer = reader.ReadToEnd();
                return (int)response.StatusCode;
            }
        }

        /// <summary>A POST whose Referer host is not in the CrossDomainPolicy is refused with an empty 403.</summary>
        public static void ForeignReferrerIsForbidden()
        {
            string answer;
            int status = Send("/Default.aspx", "http://evil.net/form", "application/x-www-form-urlencoded", "a=b", out answer);
            Runner.Assert(status == 403 && answer == "", status + " " + answer);
        }

        /// <summary>A POST from a subdomain of an allowed domain, with a clean body, reaches the page.</summary>
        public static void AllowedReferrerPasses()
        {
            string answer;
            int status = Send("/Default.aspx", "http://www.example.com/form", "application/x-www-form-urlencoded", "a=b", out answer);
            Runner.Assert(status == 200 && answer.Contains("Received 1 field(s)."), status + " " + answer);
        }

        /// <summary>Script in the URL gets the text answer, and the JSON answer on a MarketingOperations path.</summary>
        public static void ScriptInTheUrlIsForbidden()
        {
            string answer;
            int status = Send("/Default.aspx?q=%3Cscript%3Ealert(1)%3C/script%3E", null, null, null, out answer);
            Runner.Assert(status == 403 && answer == "Malicious characters found in request", status + " " + answer);

            status = Send("/MarketingOperations/items?q=%3Cscript%3E", null, null, null, out answer);
            Runner.Assert(status == 403 && answer.Contains("\"httpStatusCode\":\"403\"") && answer.Contains("\"message\":\"Malicious characters found in request\""), status + " " + answer);
        }

        /// <summary>Script in a url-encoded form field is refused; markup in a field named ...RTEDITOR passes, and does not cover script in another field.</summary>
        public static void ScriptInAFormBodyIsForbidden()
        {
            string answer;
            int status = Send("/Default.aspx", null, "application/x-www-form-urlencoded", "name=%3Cscript%3Ealert(1)%3C%2Fscript%3E", out answer);
            Runner.Assert(status == 403 && answer == "Malicious characters found in request", status + " " + answer);

            status = Send("/Default.aspx", null, "application/x-www-form-urlencoded", "NotesRTEDITOR=%3Cb%3Ebold%3C%2Fb%3E%3Cstyle%3E", out answer);
            Runner.Assert(status == 200, "markup allowed in a rich text editor: " + status + " " + answer);

            status = Send("/Default.aspx", null, "application/x-www-form-urlencoded", "NotesRTEDITOR=hello&name=<script>alert(1)</script>", out answer);
            Runner.Assert(status == 403, "script beside a clean rich text editor: " + status + " " + answer);
        }

        /// <summary>A multipart body is soft-scanned: script is refused, other markup passes.</summary>
        public static void MultipartBodyIsSoftScanned()
        {
            const string boundary = "--b1\r\nContent-Disposition: form-data; name=\"field\"\r\n\r\n{0}\r\n--b1--\r\n";
            string answer;
            int status = Send("/Default.aspx", null, "multipart/form-data; boundary=b1", string.Format(boundary, "<script>alert(1)</script>"), out answer);
            Runner.Assert(status == 403 && answer == "Malicious characters found in request", status + " " + answer);

            status = Send("/Default.aspx", null, "multipart/form-data; boundary=b1", string.Format(boundary, "<b>bold</b>"), out answer);
            Runner.Assert(status == 200 && answer.Contains("Received 1 field(s)."), status + " " + answer);
        }
    }
}
