/*
 * Pages derived from this class get a URL permission check before their own load logic: Page_Load
 * looks up the logged-in user in session, and only an authorized request reaches the subclass's
 * PageLoad.
 */
using System;

public abstract class BasePage : System.Web.UI.Page
{
    protected abstract void PageLoad(object sender, EventArgs e);
    
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsAuthorized(Request.RawUrl))
        {
            Response.StatusCode = 403;
            // Response.End ends the request here, so PageLoad below runs only for authorized
            // requests.
            Response.End();
        }
        PageLoad(sender, e);
    }

    private bool IsAuthorized(string rawUrl)
    {
        try
        {
            // Get the compared URL first.
            
            string url = rawUrl.Split('?')[0];
            
            OTN.Bean.HeThong.UserInforBean objUser = ((OTN.Bean.HeThong.UserInforBean)Session["USER_INFOR"]);
            
            // Neu la Super User, thi khong can kiem tra.
            if (objUser != null)
                if (objUser.SupperUser)
                    return true;

            if(objUser!=null)
                if (objUser.UserRights != null)
                {
                    foreach(OTN.Bean.HeThong.UserRightBean objRight in objUser.UserRights)
                    {
                        if (objRight.URL.ToUpper().Equals(url.ToUpper()))
                        {
                            return true;
                        }
                    }
                }
        }
        catch { ;}
        // Reached when there is no user, no matching right, or an exception was swallowed above.
        return false;
    }
}
