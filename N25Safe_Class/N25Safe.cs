using Cyvinia;

namespace N25Safe_Class
{
    // The signed-in user as the SqlDBOperate SQL builders ask for it: Id is the UserId cookie that
    // Cyvinia.GetUser reads.
    public class N25Safe
    {
        public string Id;

        public static N25Safe GetLoginSafe()
        {
            N25Safe safe = new N25Safe();
            safe.Id = new GetUser().UserId;
            return safe;
        }
    }
}
