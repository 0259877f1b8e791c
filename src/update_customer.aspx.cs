/*
 * Edits one customer record in customers.txt, a pipe-separated file with ID, Name, Gender, Phone,
 * Work and Group on each line. On each request the id comes from Session["id"] and the file is
 * reloaded into datatable_customers. access_customer_info_by_id then fills the textboxes, copies
 * them back into the matching row, or formats that row as text. Submitting takes two clicks: the
 * first locks the fields and shows label_confirm, and the second writes the row and overwrites the
 * file.
 */
using System;
using System.Data;
using System.IO;

using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace BriveVan
{
    public class update_customer : System.Web.UI.Page
    {
        /// <summary>
        /// A fresh copy of customers.txt for each request. Saving writes every row, not just the
        /// edited one.
        /// </summary>
        private DataTable datatable_customers;

        protected HtmlForm form1;
        protected Label label_id;
        protected TextBox textbox_id;
        protected Label label_name;
        protected TextBox textbox_name;
        protected Label label_gender;
        protected TextBox textbox_gender;
        protected Label label_phone;
        protected TextBox textbox_phone;
        protected Label label_work;
        protected TextBox textbox_work;
        protected Label label_group;
        protected TextBox textbox_group;
        protected Label label_confirm;
        protected Button button_cancel;
        protected Button button_submit;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["id"] == null) { Response.Redirect("default.aspx"); }

            // Set on postbacks too, after posted values are loaded, so the lookup always uses the
            // session id rather than whatever was posted in this box.
            textbox_id.Text = Session["id"].ToString();

            datatable_customers = get_datatable_from_txtfile(AppDomain.CurrentDomain.BaseDirectory + "customers.txt");

            if (!IsPostBack) { access_customer_info_by_id(0); }
        }

        /// <summary>
        /// Same format as the colors reader but with six columns. A line with more than six fields
        /// throws, and missing trailing fields stay DBNull.
        /// </summary>
        private DataTable get_datatable_from_txtfile(string path)
        {
            DataTable datatable = new DataTable();

            using(StreamReader sr =new StreamReader(path))
            {
                datatable.Columns.Add("ID");
                datatable.Columns.Add("Name");
                datatable.Columns.Add("Gender");
                datatable.Columns.Add("Phone");
                datatable.Columns.Add("Work");
                datatable.Columns.Add("Group");

                while (!sr.EndOfStream)
                {
                    string[] line_in_string = sr.ReadLine().Split('|');

                    DataRow datarow = datatable.NewRow();
                    for (int i = 0; i < line_in_string.Length; i++) { datarow[i] = line_in_string[i]; }

                    datatable.Rows.Add(datarow);
                }
            }

            return datatable;
        }

        /// <summary>
        /// Writes every row back with '|' separators and blanks for DBNull. Any '|' inside a value
        /// becomes the full-width '｜', so a Name of "a|b" cannot shift later columns on reload.
        /// </summary>
        private void save_datatable_to_txtfile(string path)
        {
            StreamWriter sw = new StreamWriter(path, false);

            foreach (DataRow datarow in datatable_customers.Rows)
            {
                for (int i = 0; i < datatable_customers.Columns.Count; i++)
                {
                    if (!Convert.IsDBNull(datarow[i]))
                    {
                        sw.Write(datarow[i].ToString().Replace("|", "｜"));
                    }

                    if (i < datatable_customers.Columns.Count - 1) { sw.Write("|"); }
                }

                sw.Write(sw.NewLine);
            }

            sw.Close();
        }

        /// <summary>
        /// state picks the action for the first row whose ID text equals textbox_id. 0 copies the
        /// row into the textboxes, 1 copies the textboxes into the row untrimmed, and 2 returns a
        /// multi-line summary of the row. Any other state, or no matching ID, changes nothing and
        /// returns an empty string.
        /// </summary>
        private string access_customer_info_by_id(int state)
        {
            foreach (DataRow datarow in datatable_customers.Rows)
            {
                if (datarow["ID"].ToString() == textbox_id.Text)
                {
                    if (state == 0)
                    {
                        textbox_name.Text = datarow["Name"].ToString();
                        textbox_gender.Text = datarow["Gender"].ToString();
                        textbox_phone.Text = datarow["Phone"].ToString();
                        textbox_work.Text = datarow["Work"].ToString();
                        textbox_group.Text = datarow["Group"].ToString();
                    }
                    else if (state == 1)
                    {
                        datarow["Name"] = textbox_name.Text;
                        datarow["Gender"] = textbox_gender.Text;
                        datarow["Phone"] = textbox_phone.Text;
                        datarow["Work"] = textbox_work.Text;
                        datarow["Group"] = textbox_group.Text;
                    }
                    else if (state == 2)
                    {
                        string data = "\n\n編號：" + textbox_id.Text + "\n";
                        data += "姓名：" + datarow["Name"] + "\n";
                        data += "性別：" + datarow["Gender"] + "\n";
                        data += "電話：" + datarow["Phone"] + "\n";
                        data += "職業：" + datarow["Work"] + "\n";
                        data += "組別：" + datarow["Group"] + "\n\n";

                        return data;
                    }

                    // Stops at the first match, so later rows with the same ID are never read or
                    // updated.
                    return "";
                }
            }

            return "";
        }

        protected void button_cancel_Click(object sender, EventArgs e)
        {
            // A visible label_confirm marks the confirm step. Cancelling there unlocks the fields
            // for more editing instead of leaving the page.
            if (label_confirm.Visible)
            {
                textbox_name.Enabled = true;
                textbox_gender.Enabled = true;
                textbox_phone.Enabled = true;
                textbox_work.Enabled = true;
                textbox_group.Enabled = true;

                label_confirm.Visible = false;
            }
            else
            {
                Response.Redirect("default.aspx");
            }
        }

        protected void button_submit_Click(object sender, EventArgs e)
        {
            // Second click: the row is updated from the textboxes and the file is saved before
            // redirecting, because Redirect ends the request.
            if (label_confirm.Visible)
            {
                access_customer_info_by_id(1);
                save_datatable_to_txtfile(AppDomain.CurrentDomain.BaseDirectory + "customers.txt");

                Response.Redirect("default.aspx");
            }
            else
            {
                // The first click only locks the fields and shows the confirmation; nothing is
                // written yet.
                textbox_name.Enabled = false;
                textbox_gender.Enabled = false;
                textbox_phone.Enabled = false;
                textbox_work.Enabled = false;
                textbox_group.Enabled = false;

                label_confirm.Visible = true;
            }
        }
    }
}
