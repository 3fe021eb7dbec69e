// Stand-in for UnityEngine.WWW and WWWForm (the Unity engine is not available here): a real HTTP
// request, a GET or a POST of the form's fields; it is answered before the constructor returns, so
// the coroutine that waits for it goes on in the next frame, the same in every run.
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
	}

	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = System.TimeSpan.FromSeconds(10) };
		readonly string body;
		string failure;

		public WWW(string url) : this(url, null) { }
		public WWW(string url, WWWForm form)
		{
			body = Send(url, form).GetAwaiter().GetResult();
		}

		async Task<string> Send(string url, WWWForm form)
		{
			try
			{
				var answer = form == null ? await client.GetAsync(url) : await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
				string body = await answer.Content.ReadAsStringAsync();
				if (!answer.IsSuccessStatusCode) failure = (int)answer.StatusCode + " " + answer.ReasonPhrase;
				return body;
			}
			catch (System.Exception e)
			{
				failure = e.GetBaseException().Message;
				return "";
			}
		}

		public bool isDone { get { return true; } }
		public string text { get { return body; } }
		public string error { get { return failure; } }
	}
}
