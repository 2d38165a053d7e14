/*
 * Shows a line of application-wide counters and a 25-row grid of keys and names. A key query value
 * focuses that row before binding, and an export query value hands the bound grid to
 * Common.ExportToExcel.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using DevExpress.Web.ASPxGridView;

public class _Default : BasePage
{
    protected Label lblCounter;
    protected ASPxGridView gvList;

    protected override void PageLoad(object sender, EventArgs e)
    {
        lblCounter.Text = String.Format("Amount {0}, Visitor {1}, LastUpdate {2}",
            Application["Amount"], Application["Visitor"], Application["LastUpdate"]);

        DataTable table = new DataTable();
        table.Columns.Add("Key");
        table.Columns.Add("Name");
        // The "00" format pads the number to two digits, so i = 7 gives K07; the tests match keys
        // of exactly this form.
        for (int i = 1; i <= 25; i++)
            table.Rows.Add("K" + i.ToString("00"), "Name " + i);
        gvList.DataSource = table;

        if (Request["key"] != null)
            Common.SetFocusRow(gvList, Request["key"]);
        gvList.DataBind();
        if (Request["export"] != null)
            Common.ExportToExcel(this, gvList, "List of names", "Names", Request["export"]);
    }
}
