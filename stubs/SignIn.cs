// Stand-in for the larger application's sign-in: SignIn.axd?rights=/A.aspx,/B.aspx or ?super=1 puts
// a user with those rights into the session; ?out=1 signs out with Session.Abandon().
using System.Web;
using System.Web.SessionState;
using OTN.Bean.HeThong;

public class SignIn : IHttpHandler, IRequiresSessionState
{
    public bool IsReusable { get { return true; } }

    public void ProcessRequest(HttpContext context)
    {
        if (context.Request["out"] != null)
        {
            context.Session.Abandon();
            return;
        }
        UserInforBean user = new UserInforBean();
        user.SupperUser = context.Request["super"] == "1";
        foreach (string url in (context.Request["rights"] ?? "").Split(','))
        {
            UserRightBean right = new UserRightBean();
            right.URL = url;
            user.UserRights.Add(right);
        }
        context.Session["USER_INFOR"] = user;
    }
}
