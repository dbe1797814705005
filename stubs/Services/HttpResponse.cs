// Stand-in for the maker's client library's Valnevex.HttpResponse: the answer to a request made of
// the in-process server stand-in (GameServer), holding the body it answered.
namespace Valnevex {

	public class HttpResponse {

		private string _body;

		public HttpResponse(string body) {
			_body = body;
		}

		public string GetStringBody() {
			return _body;
		}
	}
}
