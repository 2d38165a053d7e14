/*
 * Holds the signed-in user: a super-user flag and a list of rights, each holding a URL.
 */
using System.Collections;

namespace OTN.Bean.HeThong
{
    public class UserRightBean
    {
        public string URL;
    }

    public class UserInforBean
    {
        public bool SupperUser;
        public ArrayList UserRights = new ArrayList();
    }
}
