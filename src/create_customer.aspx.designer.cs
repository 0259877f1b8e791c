namespace BriveVan
{
    public partial class create_customer
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Label label_id;
        protected global::System.Web.UI.WebControls.TextBox textbox_id;
        protected global::System.Web.UI.WebControls.Label label_name;
        protected global::System.Web.UI.WebControls.TextBox textbox_name;
        protected global::System.Web.UI.WebControls.Label label_gender;
        protected global::System.Web.UI.WebControls.TextBox textbox_gender;
        protected global::System.Web.UI.WebControls.Label label_phone;
        protected global::System.Web.UI.WebControls.TextBox textbox_phone;
        protected global::System.Web.UI.WebControls.Label label_work;
        protected global::System.Web.UI.WebControls.TextBox textbox_work;
        protected global::System.Web.UI.WebControls.Label label_group;
        protected global::System.Web.UI.WebControls.TextBox textbox_group;
        protected global::System.Web.UI.WebControls.Button button_cancel;
        protected global::System.Web.UI.WebControls.Button button_submit;
    }
}
