/*
 * Application and session events keep two visit counters in Application state: Amount, a running
 * total of sessions seeded from the log file, and Visitor, the number of live sessions.
 * Session_Start raises both under Application.Lock, Session_End lowers Visitor, and Session_End
 * and Application_End both write Amount back through clsUtils.LogAmountAccess. Several events also
 * force a full garbage collection and wait for finalizers.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.IO;
using OTN.Library.Common;

public class LorvivanHttpApplication : System.Web.HttpApplication
{
    public static string USERCOOKIE = "MYACCOUNT";
    public static string PASSWORDCOOKIE = "MYPASSWORD";

    /// <summary>
    /// Path of the counter log, read from the appSettings key LogFile; Application_Start reads it
    /// only when the file exists.
    /// </summary>
    public static string LogFile = System.Configuration.ConfigurationSettings.AppSettings["LogFile"];

    public LorvivanHttpApplication()
    {
        InitializeComponent();
    }

    protected void Application_Start(Object sender, EventArgs e)
    {
        GC.Collect();
        GC.WaitForPendingFinalizers();

        string line;
        int count = 0;
        
        // Doc log truy cap
        if (File.Exists(LogFile))
        {
            using (StreamReader sr = new StreamReader(LogFile))
            {
                while ((line = sr.ReadLine()) != null)
                {
                    count++;
                    // Only the first two lines are used: line one is the saved total and line two
                    // the last update text; int.Parse throws if line one is not a number.
                    if (count == 1)
                        Application["Amount"] = int.Parse(line);
                    if (count == 2)
                        Application["LastUpdate"] = line;
                }
                sr.Close();
            }
        }

        // Set default
        if (Application["Visitor"] == null)
            Application["Visitor"] = 0;

        // These defaults cover a missing or short log, so Session_Start finds both counters set.
        if (Application["Amount"] == null)
            Application["Amount"] = 0;

        if (Application["LastUpdate"] == null)
            Application["LastUpdate"] = DateTime.Now;
    }

    protected void Session_Start(Object sender, EventArgs e)
    {
        Application.Lock();
        // Values are parsed from their string form, which accepts both the int default and a value
        // read from the log; for example, Amount 120 becomes 121.
        Application["Amount"] = int.Parse(Application["Amount"].ToString()) + 1;
        Application["Visitor"] = int.Parse(Application["Visitor"].ToString()) + 1;
        Application.UnLock();
    }

    protected void Application_BeginRequest(Object sender, EventArgs e)
    {
        GC.Collect();
        GC.WaitForPendingFinalizers();
    }

    protected void Application_Error(Object sender, EventArgs e)
    {
        GC.Collect();
        GC.WaitForPendingFinalizers();
    }

    protected void Session_End(Object sender, EventArgs e)
    {
        Session.Abandon();

        Application.Lock();
        Application["Visitor"] = int.Parse(Application["Visitor"].ToString()) - 1;
        int amount = int.Parse(Application["Amount"].ToString());

        // Dump memory
        GC.Collect();
        GC.WaitForPendingFinalizers();
        OTN.Library.Common.clsUtils.LogAmountAccess(LogFile, amount);
        
        Application.UnLock();
    }

    protected void Application_End(Object sender, EventArgs e)
    {
        int amount = int.Parse(Application["Amount"].ToString());

        // Dump memory
        GC.Collect();
        GC.WaitForPendingFinalizers();
        OTN.Library.Common.clsUtils.LogAmountAccess(LogFile, amount);
    }

    private void InitializeComponent()
    {
    }
}
