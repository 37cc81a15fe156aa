// Stand-in for the maker's shared library, which cannot be had here: what the controls know of
// the browser that made the current request.
using System.Globalization;
using System.Web;
using System.Web.UI;

namespace Infragistics.WebUI.WebControls
{
	/// <summary>
	/// The browser of the current request, read from its user agent and browser capabilities.
	/// </summary>
	public class ClientMachine
	{
		private bool isReady, isUpLevel, isIE, isNetscape, isOpera, isSafari, isMac, isXP;
		private int majorVersion;

		public bool IsReady { get { return isReady; } }
		public bool IsUpLevel { get { return isUpLevel; } }
		public bool IsIE { get { return isIE; } }
		public bool IsNetscape { get { return isNetscape; } }
		public bool IsOpera { get { return isOpera; } }
		public bool IsSafari { get { return isSafari; } }
		public bool IsMac { get { return isMac; } }
		public bool IsXP { get { return isXP; } }
		public int MajorVersion { get { return majorVersion; } }

		/// <summary>
		/// Reads the browser of the current request; without a request nothing is read and the
		/// machine stays not ready.
		/// </summary>
		public void FillValues(Control control)
		{
			HttpContext context = HttpContext.Current;
			if (context == null)
				return;
			HttpRequest request = context.Request;
			string agent = request.UserAgent ?? string.Empty;
			isOpera = agent.Contains("Opera") || agent.Contains("OPR/");
			isIE = !isOpera && (agent.Contains("MSIE") || agent.Contains("Trident/"));
			isSafari = !isOpera && agent.Contains("AppleWebKit");
			isNetscape = !isOpera && !isIE && !isSafari && (agent.Contains("Gecko") || agent.Contains("Netscape"));
			isMac = agent.Contains("Mac");
			isXP = agent.Contains("Windows NT 5.1");
			majorVersion = request.Browser == null ? 0 : request.Browser.MajorVersion;
			int i = agent.IndexOf("MSIE ");
			if (isIE && i >= 0)
				int.TryParse(agent.Substring(i + 5).Split('.', ';')[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out majorVersion);
			isUpLevel = isIE ? majorVersion >= 5 || agent.Contains("Trident/") : isNetscape || isOpera || isSafari;
			isReady = true;
		}
	}
}
