using System;
using System.Web.UI.WebControls;

public class _Default : BasePage
{
    protected Label lblCounter;

    protected override void PageLoad(object sender, EventArgs e)
    {
        lblCounter.Text = String.Format("Amount {0}, Visitor {1}, LastUpdate {2}",
            Application["Amount"], Application["Visitor"], Application["LastUpdate"]);
    }
}
