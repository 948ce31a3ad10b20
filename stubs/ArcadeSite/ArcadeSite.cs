// Stand-in of the arcade site's server (a game's server and its sign-in): it answers the member query with the
// member named on its command line and writes each score post to its output. The game reaches it through the
// http_proxy setting, so it takes proxy-form requests for the site's own addresses.
// Usage: ArcadeSite PORT MEMBER_ID USER_NAME
using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;

public static class ArcadeSite
{
	public static void Main(string[] args)
	{
		Serve(Listen(int.Parse(args[0])), args[1], args[2], Console.Out);
	}

	public static HttpListener Listen(int port)
	{
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://+:" + port + "/");
		listener.Start();
		return listener;
	}

	public static void Serve(HttpListener listener, string memberId, string userName, TextWriter output)
	{
		while (listener.IsListening)
		{
			HttpListenerContext context = listener.GetContext();
			string file = Path.GetFileName(context.Request.Url.AbsolutePath);
			string answer = string.Empty;
			if (file == "petank_userData.jsp")
				answer = "ok|" + memberId + "|" + userName;
			else if (file.EndsWith("_score_saver.jsp") && context.Request.HttpMethod == "POST")
			{
				NameValueCollection fields = HttpUtility.ParseQueryString(new StreamReader(context.Request.InputStream).ReadToEnd());
				string game = file.Substring(0, file.Length - "_score_saver.jsp".Length);
				output.WriteLine("score " + game + string.Concat(new[] { "md", "ms", "mt" }.Where(f => fields[f] != null).Select(f => " " + f + "=" + fields[f])));
				output.Flush();
				answer = "ok";
			}
			else
				context.Response.StatusCode = 404;
			byte[] body = Encoding.UTF8.GetBytes(answer);
			context.Response.OutputStream.Write(body, 0, body.Length);
			context.Response.Close();
		}
	}
}
