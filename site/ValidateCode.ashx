<%@ WebHandler Language="C#" Class="ValidateCode" %>
// The captcha: draws a random four-character code as a PNG and keeps it in Session["Identify"],
// which index_login compares with what was typed. ffx() in js/n25.js loads a new one.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Web;
using System.Web.SessionState;

public class ValidateCode : IHttpHandler, IRequiresSessionState
{
    private const string Chars = "23456789ABCDEFGHJKLMNPQRSTUVWXYZ";

    public void ProcessRequest(HttpContext context)
    {
        Random random = new Random();
        char[] code = new char[4];
        for (int i = 0; i < code.Length; i++)
        {
            code[i] = Chars[random.Next(Chars.Length)];
        }
        context.Session["Identify"] = new string(code);
        using (Bitmap image = new Bitmap(72, 24))
        using (Graphics g = Graphics.FromImage(image))
        using (Font font = new Font(FontFamily.GenericSansSerif, 13, FontStyle.Bold))
        using (MemoryStream stream = new MemoryStream())
        {
            g.Clear(Color.White);
            for (int i = 0; i < 6; i++)
            {
                g.DrawLine(Pens.Silver, random.Next(72), random.Next(24), random.Next(72), random.Next(24));
            }
            for (int i = 0; i < code.Length; i++)
            {
                g.DrawString(code[i].ToString(), font, Brushes.DarkBlue, 4 + i * 16, random.Next(3));
            }
            image.Save(stream, ImageFormat.Png);
            context.Response.ContentType = "image/png";
            context.Response.Cache.SetCacheability(HttpCacheability.NoCache);
            context.Response.BinaryWrite(stream.ToArray());
        }
    }

    public bool IsReusable
    {
        get { return false; }
    }
}
