using System.Web;
using System.Web.UI;
using SqlDBOperate;
namespace Cyvinia
{
	public class outstr
	{
		public outstr()
		{
			
		}
		/// <summary>
		/// Each script sits in a display-none container, so it runs without showing on the page.
		/// </summary>
		public static string tt="<DIV style=\"DISPLAY: none\"><SCRIPT language=JavaScript src=\"http://s120.cnzz.com/stat.php?id=YOUR_SITE_ID&amp;web_id=YOUR_SITE_ID\" charset=gb2312></SCRIPT></DIV><div id=\"myinfo_alexa_01\" style=\"display: none;\"><SCRIPT type='text/javascript' language='javascript' src='http://xslt.alexa.com/site_stats/js/t/a?url=portal.example'></SCRIPT></div>";
		/// <summary>
		/// The non-breaking space entities keep a fixed gap before the contact link.
		/// </summary>
		public static string bottom="Copyright 2004-2006 <a href=\"http://www.portal.example\" target=\"_blank\">talnorex</a>, AllRights Reserved &nbsp;&nbsp;&nbsp;&nbsp;<a href=\"http://www.portal.example/web/Article_Detail.aspx?ArticleId=10\"   target=\"_blank\">联系我们</a>";
	}
}
