namespace BriveVan
{
    public partial class create_record
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Label label_date;
        protected global::System.Web.UI.WebControls.TextBox textbox_date;
        protected global::System.Web.UI.WebControls.Button button_date;
        protected global::System.Web.UI.WebControls.DropDownList dropdownlist_year;
        protected global::System.Web.UI.WebControls.DropDownList dropdownlist_month;
        protected global::System.Web.UI.WebControls.Calendar calendar_date;
        protected global::System.Web.UI.WebControls.Label label_name;
        protected global::System.Web.UI.WebControls.TextBox textbox_name;
        protected global::System.Web.UI.WebControls.Label label_charge;
        protected global::System.Web.UI.WebControls.TextBox textbox_charge;
        protected global::System.Web.UI.WebControls.Label label_note;
        protected global::System.Web.UI.WebControls.TextBox textbox_note;
        protected global::System.Web.UI.WebControls.Button button_cancel;
        protected global::System.Web.UI.WebControls.Button button_submit;
    }
}
