/*
 * Lists customers from a pipe-delimited text file in a grid, lets the user narrow the list by name
 * or phone text or by group, and hands off to other pages through Session["id"]. Every request
 * reloads the file and binds the full table in Page_Load, so datatable_customers is always in file
 * order and the handlers that run afterwards filter from it. Reading the file also fills
 * list_groups, which feeds the group dropdown on the first request only. A row click posts back an
 * index into datatable_customers, which the selection handler turns into an ID before redirecting;
 * the edit and create buttons redirect the same way.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.IO;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace BriveVan
{
    public partial class WebForm1 : System.Web.UI.Page
    {
        /// <summary>
        /// Reloaded from customers.txt on every request, so row positions match file order;
        /// RowDataBound and gridview_customers_SelectedIndexChanged both rely on these positions.
        /// </summary>
        DataTable datatable_customers = new DataTable();
        /// <summary>
        /// Filled as a side effect of get_datatable_from_txtfile with each row's Group, then
        /// deduplicated there; a row with no Group field contributes an empty string.
        /// </summary>
        List<string> list_groups = new List<string>();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Must run before the dropdown is filled because it populates list_groups. Binding the
            // full table here on every request, postbacks included, is what the search and group
            // handlers later replace with a filtered binding.
            datatable_customers = get_datatable_from_txtfile(AppDomain.CurrentDomain.BaseDirectory + "customers.txt");
            gridview_customers.DataSource = datatable_customers;
            gridview_customers.DataBind();

            // On postbacks the dropdown keeps its items from view state, so adding them again
            // would duplicate them.
            if (!IsPostBack) {
                // Placeholder first item; dropdownlist_groups_SelectedIndexChanged compares
                // against this exact value to show everyone, and button_search_Click selects it by
                // setting index 0.
                dropdownlist_groups.Items.Add(new ListItem("---未指定---", "---未指定---"));
                list_groups.Sort();
                foreach (string group in list_groups)
                {
                    dropdownlist_groups.Items.Add(new ListItem(group, group));
                }
            }
        }

        /// <summary>
        /// Each line is split on '|' and the fields fill ID, Name, Gender, Phone, Work and Group in
        /// order; fewer than six fields leave the remaining columns DBNull, and more than six fail
        /// at the column indexer. E.g. "c3|Amy|F|0912|Teacher|A" gives Group "A".
        /// </summary>
        private DataTable get_datatable_from_txtfile(string path)
        {
            DataTable dt = new DataTable();
            using (StreamReader sr = new StreamReader(@path))
            {
                dt.Columns.Add("ID");
                dt.Columns.Add("Name");
                dt.Columns.Add("Gender");
                dt.Columns.Add("Phone");
                dt.Columns.Add("Work");
                dt.Columns.Add("Group");

                while (!sr.EndOfStream)
                {
                    String[] rows = sr.ReadLine().Split('|');
                    DataRow dr = dt.NewRow();
                    for (int i = 0; i < rows.Length; i++)
                    {
                        dr[i] = rows[i];
                    }
                    list_groups.Add(dr["Group"].ToString());
                    dt.Rows.Add(dr);
                }
            }
            // Distinct keeps first-occurrence order; Page_Load sorts the result afterwards.
            list_groups = list_groups.Distinct().ToList();
            return dt;
        }

        protected void button_update_Click(object sender, EventArgs e)
        {
            Button button_text = (Button)sender;
            // The button sits in a template cell, so its parent is the cell and the cell's parent
            // is the GridViewRow.
            GridViewRow grdRow = (GridViewRow)button_text.Parent.Parent;
            Label id = (Label)grdRow.Cells[1].FindControl("label_id");
            Session["id"] = id.Text;
            Response.Redirect("update_customer.aspx");
        }

        protected void button_create_Click(object sender, EventArgs e)
        {
            // Any non-null value lets create_customer's Page_Load pass its Session["id"] check.
            Session["id"] = 0;
            Response.Redirect("create_customer.aspx");
        }

        protected void button_search_Click(object sender, EventArgs e)
        {
            // Resetting the group filter keeps the two filters from combining. An empty or
            // all-space search box matches every row, since Contains("") is true; matching is
            // case-sensitive over Name or Phone.
            dropdownlist_groups.SelectedIndex = 0;
            DataTable datatable_search = new DataTable();
            datatable_search.Columns.Add("ID");
            datatable_search.Columns.Add("Name");
            datatable_search.Columns.Add("Gender");
            datatable_search.Columns.Add("Phone");
            datatable_search.Columns.Add("Work");
            datatable_search.Columns.Add("Group");

            foreach(DataRow dr in datatable_customers.Rows)
            {
                if (dr["Name"].ToString().Contains(textbox_search.Text.Trim())
                    || dr["Phone"].ToString().Contains(textbox_search.Text.Trim()))
                {
                    DataRow dr_add = datatable_search.NewRow();
                    // Copies values only; the source row in datatable_customers is left as it is.
                    dr_add.ItemArray = dr.ItemArray;
                    datatable_search.Rows.Add(dr_add);
                }
            }
            gridview_customers.DataSource = datatable_search;
            gridview_customers.DataBind();
        }

        protected void dropdownlist_groups_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing the search box keeps the two filters exclusive, in the same way
            // button_search_Click resets the dropdown.
            textbox_search.Text = "";
            if (dropdownlist_groups.SelectedValue=="---未指定---") {
                gridview_customers.DataSource = datatable_customers;
            }
            else{
                DataTable datatable_search = new DataTable();
                datatable_search.Columns.Add("ID");
                datatable_search.Columns.Add("Name");
                datatable_search.Columns.Add("Gender");
                datatable_search.Columns.Add("Phone");
                datatable_search.Columns.Add("Work");
                datatable_search.Columns.Add("Group");

                foreach (DataRow dr in datatable_customers.Rows)
                {
                    // Exact, case-sensitive comparison of the Group text.
                    if (dr["Group"].ToString() == dropdownlist_groups.SelectedValue)
                    {
                        DataRow dr_add = datatable_search.NewRow();
                        dr_add.ItemArray = dr.ItemArray;
                        datatable_search.Rows.Add(dr_add);
                    }
                }
                gridview_customers.DataSource = datatable_search;
            }
            gridview_customers.DataBind();
        }
        
        protected void gridview_customers_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                string customer_id = ((Label)e.Row.Cells[1].FindControl("label_id")).Text;
                // The index used is the row's position in datatable_customers, not in the possibly
                // filtered grid. E.g. if a search leaves only the customer stored at table row 3,
                // grid row 0 posts "Select$3", and SelectedIndexChanged reads Rows[3] to get that
                // customer's ID.
                for (int i=0; i<datatable_customers.Rows.Count; i++)
                {
                    if(datatable_customers.Rows[i]["ID"].ToString() == customer_id)
                    {
                        // A click anywhere on the row posts back the GridView Select command,
                        // which raises gridview_customers_SelectedIndexChanged.
                        e.Row.Attributes["onclick"] = ClientScript.
                            GetPostBackClientHyperlink(this.gridview_customers, "Select$" + i);
                    }
                }
                // 這兩行是啟用 mouse over
                e.Row.Attributes["onmouseover"] =
                    "this.style.color='#336666';this.style.backgroundColor='#C2E0E0';";
                e.Row.Attributes["onmouseout"] =
                    "this.style.color='#000000';this.style.backgroundColor='#FFFFFF';";
            }
        }

        protected void gridview_customers_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Column 0 is ID; SelectedIndex comes from the onclick set in RowDataBound and refers
            // to datatable_customers, which Page_Load has reloaded in the same file order.
            Session["id"] = datatable_customers.Rows[gridview_customers.SelectedIndex][0];
            Response.Redirect("medical_record.aspx");
        }
    }
}
