/*
 * Drives the site under test as a browser would. Get and Click both go through Send, which shares
 * one cookie container so the session persists, and which stores the final URL and HTML of each
 * reply in Url and Html. Click and Text read that stored HTML with regular expressions, so a page
 * must be loaded before either is used. Error responses are kept as pages rather than thrown, so
 * tests can inspect them.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace Hr.Tests
{
	// A user's browser on the started site: keeps the session cookie, reads a page's form and posts
	// it back as the page's own buttons do.
	public class Browser
	{
		public static readonly string Site = ConfigurationManager.AppSettings["Site"];
		readonly CookieContainer cookies = new CookieContainer();
		public string Url, Html;

		public string Get(string page)
		{
			return Send((HttpWebRequest)WebRequest.Create(new Uri(new Uri(Site), page)), null, null);
		}

		// Posts the current page's form with its button named button (a grid's button is found by
		// its text), the given fields changed, and an optional file for the file input.
		public string Click(string button, Dictionary<string, string> fields = null, string fileField = null, string fileName = null, byte[] file = null)
		{
			var values = new List<KeyValuePair<string, string>>();
			foreach (Match m in Regex.Matches(Html, "<input([^>]*)>|<textarea([^>]*)>(.*?)</textarea>", RegexOptions.Singleline))
			{
				string tag = m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value;
				string type = Attr(tag, "type") ?? "text", name = Attr(tag, "name"), value = Attr(tag, "value") ?? "";
				if (!m.Groups[1].Success) value = WebUtility.HtmlDecode(m.Groups[3].Value);
				if (name == null || type == "file") continue;
				// Only the clicked submit button is posted, matched by its name or its value text;
				// every other submit input is dropped, as a browser sends only the button pressed.
				if (type == "submit" && name != button && value != button) continue;
				// Unchecked boxes and radios are left out, and a checked checkbox always posts
				// "on", whatever its value attribute says.
				if ((type == "checkbox" || type == "radio") && !tag.Contains("checked")) continue;
				if (type == "checkbox") value = "on";
				values.Add(new KeyValuePair<string, string>(name, value));
			}
			if (fields != null)
				foreach (var f in fields)
				{
					// A given field replaces every value of that name, and a null value removes
					// the field from the post altogether.
					values.RemoveAll(v => v.Key == f.Key);
					if (f.Value != null) values.Add(f);
				}
			// The action is taken from the first form and resolved against the current page's Url;
			// a missing action gives an empty string, which resolves to the current page itself.
			string action = WebUtility.HtmlDecode(Regex.Match(Html, "<form[^>]*action=\"([^\"]*)\"").Groups[1].Value);
			var request = (HttpWebRequest)WebRequest.Create(new Uri(new Uri(Url), action));
			request.Method = "POST";
			if (fileField == null)
			{
				var body = new StringBuilder();
				foreach (var v in values)
					body.Append(body.Length > 0 ? "&" : "").Append(WebUtility.UrlEncode(v.Key)).Append('=').Append(WebUtility.UrlEncode(v.Value));
				return Send(request, "application/x-www-form-urlencoded", Encoding.UTF8.GetBytes(body.ToString()));
			}
			string boundary = "----hr" + DateTime.Now.Ticks;
			var ms = new MemoryStream();
			Action<string> write = s => { var b = Encoding.UTF8.GetBytes(s); ms.Write(b, 0, b.Length); };
			foreach (var v in values)
				write("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + v.Key + "\"\r\n\r\n" + v.Value + "\r\n");
			write("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + fileField + "\"; filename=\"" + fileName + "\"\r\nContent-Type: application/octet-stream\r\n\r\n");
			// file must not be null whenever fileField is given.
			ms.Write(file, 0, file.Length);
			write("\r\n--" + boundary + "--\r\n");
			return Send(request, "multipart/form-data; boundary=" + boundary, ms.ToArray());
		}

		// The text of the element with this id.
		public string Text(string id)
		{
			Match m = Regex.Match(Html, "<(\\w+)[^>]*id=\"" + id + "\"[^>]*?(/>|>(.*?)</\\1>)", RegexOptions.Singleline);
			if (!m.Success) return null;
			// An input's text is its value attribute, taken from the opening tag only; any other
			// element gives its inner content, trimmed and decoded.
			string value = Attr(m.Value.Substring(0, m.Value.IndexOf('>')), "value");
			return WebUtility.HtmlDecode(m.Groups[1].Value == "input" ? value ?? "" : m.Groups[3].Value.Trim());
		}

		static string Attr(string tag, string name)
		{
			Match m = Regex.Match(tag, "\\s" + name + "=\"([^\"]*)\"");
			return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : null;
		}

		string Send(HttpWebRequest request, string type, byte[] body)
		{
			request.CookieContainer = cookies;
			if (body != null)
			{
				request.ContentType = type;
				request.ContentLength = body.Length;
				using (var s = request.GetRequestStream())
					s.Write(body, 0, body.Length);
			}
			HttpWebResponse response;
			try
			{
				response = (HttpWebResponse)request.GetResponse();
			}
			catch (WebException e) when (e.Response != null)
			{
				response = (HttpWebResponse)e.Response;
			}
			using (response)
			using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
			{
				Url = response.ResponseUri.ToString();
				Html = reader.ReadToEnd();
				return Html;
			}
		}
	}
}
