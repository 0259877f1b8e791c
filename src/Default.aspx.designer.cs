namespace BriveVan
{
    public partial class WebForm1
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Label label_search;
        protected global::System.Web.UI.WebControls.TextBox textbox_search;
        protected global::System.Web.UI.WebControls.Button button_search;
        protected global::System.Web.UI.WebControls.Label label_groups;
        protected global::System.Web.UI.WebControls.DropDownList dropdownlist_groups;
        protected global::System.Web.UI.WebControls.GridView gridview_customers;
        protected global::System.Web.UI.WebControls.Button button_create;
    }
}
