// Stand-in for DevExpress's ASPxGridView and ASPxGridViewExporter: ASP.NET's GridView does the
// grid's work; the exporter writes the header and the rows as plain text, not as XLS, RTF or PDF.
using System.Collections;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace DevExpress.Web.ASPxGridView
{
    public class ASPxGridView : GridView
    {
        // The index over all pages of the focused data row, -1 for none.
        public int FocusedRowIndex = -1;

        public string KeyFieldName { get; set; }

        /// <summary>
        /// Returns the grid itself, so SettingsPager.PageSize sets GridView.PageSize. DevExpress
        /// returns a separate pager-settings object here.
        /// </summary>
        public ASPxGridView SettingsPager { get { return this; } }

        public ASPxGridView()
        {
            AllowPaging = true;
        }

        // Every data item of every page.
        internal IEnumerable DataItems()
        {
            IListSource source = DataSource as IListSource;
            return source != null ? source.GetList() : (IEnumerable)DataSource;
        }

        public int FindVisibleIndexByKeyValue(object key)
        {
            int index = 0;
            foreach (object item in DataItems())
            {
                if (Equals(DataBinder.GetPropertyValue(item, KeyFieldName), key))
                    return index;
                index++;
            }
            return -1;
        }

        protected override void OnPageIndexChanging(GridViewPageEventArgs e)
        {
            PageIndex = e.NewPageIndex;
            DataBind();
        }

        protected override void Render(HtmlTextWriter writer)
        {
            foreach (GridViewRow row in Rows)
                if (PageIndex * PageSize + row.RowIndex == FocusedRowIndex)
                    row.CssClass = "focused";
            base.Render(writer);
        }
    }
}

namespace DevExpress.Web.ASPxGridView.Export
{
    public class ASPxGridViewExporter : Control
    {
        public string GridViewID, ReportHeader, FileName;

        public void WriteXlsToResponse() { Write(".xls", "application/vnd.ms-excel"); }
        public void WriteRtfToResponse() { Write(".rtf", "application/rtf"); }
        public void WritePdfToResponse() { Write(".pdf", "application/pdf"); }

        private void Write(string extension, string contentType)
        {
            ASPxGridView grid = (ASPxGridView)NamingContainer.FindControl(GridViewID);
            Page.Response.Clear();
            Page.Response.ContentType = contentType;
            Page.Response.AddHeader("Content-Disposition", "attachment; filename=" + FileName + extension);
            Page.Response.Write(ReportHeader + "\r\n");
            foreach (object item in grid.DataItems())
            {
                foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(item))
                    Page.Response.Write(property.GetValue(item) + "\t");
                Page.Response.Write("\r\n");
            }
            Page.Response.End();
        }
    }
}
