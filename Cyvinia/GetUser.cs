using System.Web;
namespace Cyvinia
{
    //获取信息
    public class GetUser
    {
        public string _UserId;
        public string _UserType;
        public string _UserName;
        public string UserId
        {
            get { return _UserId; }
            set { _UserId = value; }
        }
        public string UserType
        {
            get { return _UserType; }
            set { _UserType = value; }
        }
        public string UserName
        {
            get { return _UserName; }
            set { _UserName = value; }
        }
        /// <summary>
        /// Construct only while a System.Web.UI.Page handles the current request, because all three
        /// values are read from that page's request cookies.
        /// </summary>
        public GetUser()
        {
            System.Web.UI.Page p = HttpContext.Current.Handler as System.Web.UI.Page;
            if (p.Request.Cookies["UserId"] != null)
            {
                _UserId = p.Request.Cookies["UserId"].Value;
            }
            else
            {
                // A missing cookie yields an empty string, not null, and the same holds for the
                // other two values.
                _UserId = "";
            }
            if (p.Request.Cookies["Usertype"] != null)
            {
                _UserType = p.Request.Cookies["Usertype"].Value;
            }
            else
            {
                _UserType = "";
            }
            if (p.Request.Cookies["UserName"] != null)
            {
                _UserName = p.Request.Cookies["UserName"].Value;
            }
            else
            {
                _UserName = "";
            }
        }
    }
}
