using System;
using System.IO;

namespace OTN.Library.Common
{
    public class clsUtils
    {
        // Ghi log truy cap: the total on the first line, the time of this update on the second.
        public static void LogAmountAccess(string logFile, int amount)
        {
            using (StreamWriter sw = new StreamWriter(logFile, false))
            {
                sw.WriteLine(amount);
                sw.WriteLine(DateTime.Now);
            }
        }
    }
}
