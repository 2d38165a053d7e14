// Stand-in for DevExpress's ASPxGridView.
namespace DevExpress.Web.ASPxGridView
{
    public class ASPxGridView : System.Web.UI.WebControls.GridView
    {
        public int FocusedRowIndex;
        public ASPxGridView SettingsPager { get { return this; } }
        public int FindVisibleIndexByKeyValue(object key) { return -1; }
    }
}
namespace DevExpress.Web.ASPxGridView.Export
{
    public class ASPxGridViewExporter : System.Web.UI.Control
    {
        public string GridViewID, ReportHeader, FileName;
        public void WriteXlsToResponse() { }
        public void WriteRtfToResponse() { }
        public void WritePdfToResponse() { }
    }
}
