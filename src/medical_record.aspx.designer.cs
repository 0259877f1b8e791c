namespace BriveVan
{
    public partial class medical_record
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
        protected global::System.Web.UI.WebControls.Button button_home;
        protected global::System.Web.UI.WebControls.Button button_color;
        protected global::System.Web.UI.WebControls.Button button_create;
        protected global::System.Web.UI.WebControls.CheckBoxList checkboxlist_group_members;
        protected global::System.Web.UI.WebControls.GridView gridview_records;
    }
}
