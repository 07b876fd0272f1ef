/*
 * Reads the current user from request cookies, and creates or checks the HMAC cookie that vouches
 * for them. The constructor calls Signed on the page request. UserId and Usertype are copied only
 * when both are present with a matching UserSign; otherwise both become empty. Sign and Signed
 * share Signature, so a cookie written by Sign passes Signed for the same values and key.
 */
using System;
using System.Configuration;
using System.Security.Cryptography;
using System.Text;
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
        public GetUser()
        {
            // Needs the current handler to be a Page, since p is used without a null check.
            System.Web.UI.Page p = HttpContext.Current.Handler as System.Web.UI.Page;
            bool signed = Signed(p.Request);
            if (signed)
            {
                _UserId = p.Request.Cookies["UserId"].Value;
            }
            else
            {
                _UserId = "";
            }
            if (signed)
            {
                _UserType = p.Request.Cookies["Usertype"].Value;
            }
            else
            {
                _UserType = "";
            }
            // UserName depends only on its own cookie, not on the signature check.
            if (p.Request.Cookies["UserName"] != null)
            {
                _UserName = p.Request.Cookies["UserName"].Value;
            }
            else
            {
                _UserName = "";
            }
        }

        // 登录cookie的签名: 登录时与UserId、Usertype一同写入UserSign, 是"UserId|Usertype"在设置
        // CookieKey (启动脚本写入) 下的HMAC; 没有相符签名的UserId、Usertype不被信任。
        public static HttpCookie Sign(HttpCookie id, HttpCookie type)
        {
            HttpCookie sign = new HttpCookie("UserSign", Signature(id.Value, type.Value));
            // Copying the UserId expiry keeps the signature cookie alive as long as the id it
            // covers.
            sign.Expires = id.Expires;
            return sign;
        }

        public static bool Signed(HttpRequest request)
        {
            HttpCookie id = request.Cookies["UserId"], type = request.Cookies["Usertype"], sign = request.Cookies["UserSign"];
            // The string comparison is case-sensitive, so only the uppercase hex form that
            // Signature returns matches.
            return id != null && type != null && sign != null && sign.Value == Signature(id.Value, type.Value);
        }

        private static string Signature(string id, string type)
        {
            using (HMACSHA256 hmac = new HMACSHA256(Encoding.UTF8.GetBytes(ConfigurationManager.AppSettings["CookieKey"])))
            {
                // BitConverter gives dash-separated uppercase byte pairs; removing the dashes
                // turns the 32-byte hash into 64 hex characters.
                return BitConverter.ToString(hmac.ComputeHash(Encoding.UTF8.GetBytes(id + "|" + type))).Replace("-", "");
            }
        }
    }
}
