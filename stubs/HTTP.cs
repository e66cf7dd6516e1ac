// Stand-in for the Basic4ppc HTTP library (HTTP.dll): a web request and its response, handed on to System.Net.
using System.IO;
using System.Text;

namespace HTTP
{
	public class WebRequest
	{
		System.Net.WebRequest request;
		public WebRequest(string url,int codepage)
		{
			request=System.Net.WebRequest.Create(url);
		}
		public int TimeOut
		{
			set
			{
				request.Timeout=value;
			}
		}
		public System.Net.WebResponse GetResponse()
		{
			return request.GetResponse();
		}
	}
	public class WebResponse
	{
		int codepage;
		public System.Net.WebResponse Value;
		public WebResponse(int codepage)
		{
			this.codepage=codepage;
		}
		public string GetString()
		{
			using(StreamReader sr=new StreamReader(Value.GetResponseStream(),Encoding.GetEncoding(codepage)))
				return sr.ReadToEnd();
		}
		public void Close()
		{
			Value.Close();
		}
	}
}
