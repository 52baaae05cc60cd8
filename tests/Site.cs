/*
 * Hosts the site folder in its own ASP.NET application domain and drives it from the tests.
 * Site.Host starts that domain once and returns a Host proxy. Get and Post become Request worker
 * requests that HttpRuntime processes, and the page output is collected in a writer. Post first
 * fetches the page to take its view state, then builds a multipart form around it.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace RaltaRo.Tests
{
    /// <summary>
    /// Runs the test pages of site/ in-process, on System.Web's own hosting
    /// </summary>
    public class Host : MarshalByRefObject
    {
        public string Request(string verb, string page, string query, string contentType, byte[] body)
        {
            StringWriter output = new StringWriter();
            Request request = new Request(verb, page, query, contentType, body, output);
            // ProcessRequest may finish on another thread, so the output is read only after
            // EndOfRequest has set Ended.
            HttpRuntime.ProcessRequest(request);
            request.Ended.WaitOne();
            return output.ToString();
        }

        /// <summary>
        /// Runs a job inside the site's AppDomain, where its Web.config is read
        /// </summary>
        public object Call(Func<object> job)
        {
            return job();
        }

        /// <summary>
        /// A null lease keeps the remoting proxy alive for the whole run, instead of letting it
        /// expire while idle.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }

    class Request : SimpleWorkerRequest
    {
        private string _Verb;
        private string _ContentType;
        private byte[] _Body;
        public readonly ManualResetEvent Ended = new ManualResetEvent(false);

        public Request(string verb, string page, string query, string contentType, byte[] body, TextWriter output)
            : base(page, query, output)
        {
            _Verb = verb;
            _ContentType = contentType;
            _Body = body;
        }
        public override string GetHttpVerbName()
        {
            return _Verb;
        }
        /// <summary>
        /// Content type and length come from the supplied body so the runtime can parse a posted
        /// form. A GET passes null and reports no length.
        /// </summary>
        public override string GetKnownRequestHeader(int index)
        {
            if (index == HeaderContentType)
                return _ContentType;
            if (index == HeaderContentLength)
                return _Body == null ? null : _Body.Length.ToString();
            return base.GetKnownRequestHeader(index);
        }
        public override byte[] GetPreloadedEntityBody()
        {
            return _Body;
        }
        public override int GetPreloadedEntityBodyLength()
        {
            return _Body == null ? 0 : _Body.Length;
        }
        public override int GetTotalEntityBodyLength()
        {
            return GetPreloadedEntityBodyLength();
        }
        /// <summary>
        /// With the overrides above, this makes the runtime take the whole body from
        /// GetPreloadedEntityBody and read nothing more.
        /// </summary>
        public override bool IsEntireEntityBodyIsPreloaded()
        {
            return true;
        }
        public override void EndOfRequest()
        {
            base.EndOfRequest();
            // The waiting Host.Request is released only after the base class has finished the
            // request.
            Ended.Set();
        }
    }

    public static class Site
    {
        public static readonly string Dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "site");
        /// <summary>
        /// Lazy starts the site at most once, on first use, and every test shares it.
        /// </summary>
        private static Lazy<Host> _Host = new Lazy<Host>(Start);
        public static Host Host
        {
            get { return _Host.Value; }
        }

        private static Host Start()
        {
            string bin = Path.Combine(Dir, "bin");
            Directory.CreateDirectory(bin);
            // The hosted domain loads Host from the site's bin folder, so the assembly defining
            // File and the test assembly are copied there, overwriting older copies.
            foreach (Type type in new Type[] { typeof(File), typeof(Site) })
            {
                System.IO.File.Copy(type.Assembly.Location, Path.Combine(bin, Path.GetFileName(type.Assembly.Location)), true);
            }
            return (Host)ApplicationHost.CreateApplicationHost(typeof(Host), "/", Dir);
        }

        public static string Get(string page, string query)
        {
            return Host.Request("GET", page, query, null, null);
        }

        /// <summary>
        /// Posts back the page with its view state, the form fields (name, value, ...) and a file in its field "upload"
        /// </summary>
        public static string Post(string page, string fileName, byte[] file, params string[] fields)
        {
            // Without the current view state the page would not treat the post as a postback. The
            // regex takes the value attribute of the hidden __VIEWSTATE field.
            string viewState = Regex.Match(Get(page, ""), "id=\"__VIEWSTATE\" value=\"([^\"]*)\"").Groups[1].Value;
            string boundary = "----" + Guid.NewGuid().ToString("N");
            MemoryStream body = new MemoryStream();
            StringBuilder text = new StringBuilder();
            text.Append("--" + boundary + "\r\nContent-Disposition: form-data; name=\"__VIEWSTATE\"\r\n\r\n" + viewState + "\r\n");
            // fields holds name and value pairs, so an odd count runs past the end of the array at
            // fields[i + 1].
            for (int i = 0; i < fields.Length; i += 2)
            {
                text.Append("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + fields[i] + "\"\r\n\r\n" + fields[i + 1] + "\r\n");
            }
            text.Append("--" + boundary + "\r\nContent-Disposition: form-data; name=\"upload\"; filename=\"" + fileName + "\"\r\nContent-Type: application/octet-stream\r\n\r\n");
            Write(body, text.ToString());
            // The file bytes go in raw between the UTF-8 text parts, and the closing boundary with
            // its trailing dashes follows them.
            body.Write(file, 0, file.Length);
            Write(body, "\r\n--" + boundary + "--\r\n");
            return Host.Request("POST", page, "", "multipart/form-data; boundary=" + boundary, body.ToArray());
        }

        private static void Write(Stream stream, string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
