/*
 * Static helpers for DevExpress grids: SetFocusRow moves a grid to the page holding a keyed row
 * and focuses it, and ExportToExcel streams a grid to the response as Excel, Word or PDF.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DevExpress.Web.ASPxGridView;
using DevExpress.Web.ASPxGridView.Export;

public class Common
{
	public Common()
	{
	}
    static private bool IsRowVisibleOnScreen(ASPxGridView gvListData, int rowIndex)
    {
        // The visible range is half-open: page 2 with size 10 covers rows 20 to 29, since
        // lastVisibleRowIndex is 30 and excluded.
        int firstVisibleRowIndex = gvListData.PageIndex * gvListData.SettingsPager.PageSize;
        int lastVisibleRowIndex = firstVisibleRowIndex + gvListData.SettingsPager.PageSize;
        return rowIndex >= firstVisibleRowIndex && rowIndex < lastVisibleRowIndex;
    }
    static private void GoToPage(ASPxGridView gvListData, int rowIndex)
    {
        // Integer division picks the page, so row 25 with page size 10 lands on page 2.
        gvListData.PageIndex = rowIndex / gvListData.SettingsPager.PageSize;
    }
    static public void SetFocusRow(ASPxGridView gvListData, object key)
    {
        int dataRowIndex = gvListData.FindVisibleIndexByKeyValue(key);
        if (!IsRowVisibleOnScreen(gvListData, dataRowIndex))
            GoToPage(gvListData, dataRowIndex);
        gvListData.FocusedRowIndex = dataRowIndex;
    }
    static public void ExportToExcel(Page page, ASPxGridView gv, string Title, string DefaultFileName, string ExportType)
    {
        ASPxGridViewExporter exporter = new ASPxGridViewExporter();
        // The exporter is added to the page so that the grid named by GridViewID can be located.
        page.Controls.Add(exporter);
        exporter.GridViewID = gv.ID;
        exporter.ReportHeader = Title;
        exporter.FileName = DefaultFileName;
     
        // Matching is exact and case-sensitive; any other ExportType writes nothing.
        if (ExportType == "Excel")
            exporter.WriteXlsToResponse();
        else if (ExportType == "Word")
            exporter.WriteRtfToResponse();
        else if (ExportType == "PDF")
            exporter.WritePdfToResponse();
    }
}
