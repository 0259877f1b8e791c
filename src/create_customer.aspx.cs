/*
 * Adds a customer by reading customers.txt into a table, appending a row built from the form and
 * rewriting the whole file. Loading also computes the next ID into textbox_id on every request,
 * including the submit postback, so the ID saved is the freshly computed one and not the posted
 * text.
 */
using System;
using System.IO;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace BriveVan
{
    public partial class create_customer : System.Web.UI.Page
    {
        private DataTable datatable_customers;


        protected void Page_Load(object sender, EventArgs e)
        {
            // The list page sets Session["id"] before redirecting here; when it is missing the
            // user is sent back, and Response.Redirect ends the request, so loading is skipped.
            if(Session["id"] == null)
            {
                Response.Redirect("default.aspx");
            }

            datatable_customers = get_datatable_from_txtfile(AppDomain.CurrentDomain.BaseDirectory + "customers.txt");
        }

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
                    dt.Rows.Add(dr);
                }
            }
            // The next ID comes from the last line, not the highest ID: a last ID of "c12" loses
            // its first character, parses to 12 and yields "c13"; an empty file yields "c1".
            int id = 1;
            if (dt.Rows.Count != 0)
            {
                //找到最後一格的ID有沒有+的必要
                id = int.Parse(dt.Rows[dt.Rows.Count - 1]["ID"].ToString().Substring(1)) + 1;
            }
            textbox_id.Text = "c" + id.ToString();
            return dt;
        }

        private void save_datatable_to_txtfile(string path)
        {
            // Passing false overwrites the file, so every customer must already be in
            // datatable_customers before this is called.
            System.IO.StreamWriter objWriter = new System.IO.StreamWriter(path, false);
            foreach (DataRow dr in datatable_customers.Rows)
            {
                for (int i = 0; i < datatable_customers.Columns.Count; i++)
                {
                    if (!Convert.IsDBNull(dr[i]))
                    {
                        // A '|' inside a value is swapped for a full-width bar so it cannot split
                        // into extra fields on reload; a DBNull column writes nothing between its
                        // separators.
                        objWriter.Write(dr[i].ToString().Replace("|", "｜"));
                    }
                    if (i < datatable_customers.Columns.Count - 1)
                    {
                        objWriter.Write("|");
                    }
                }
                objWriter.Write(objWriter.NewLine);
            }
            objWriter.Close();
        }

        protected void button_cancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("default.aspx");
        }

        protected void button_submit_Click(object sender, EventArgs e)
        {
            // The row goes onto the table loaded in Page_Load, so the saved file holds every
            // earlier line plus this one at the end, which is also where the next ID will be read
            // from.
            DataRow addrow = datatable_customers.NewRow();
            //Table裡的欄位
            addrow["ID"] = textbox_id.Text;
            addrow["Name"] = textbox_name.Text;
            addrow["Gender"] = textbox_gender.Text;
            addrow["Phone"] = textbox_phone.Text;
            addrow["Work"] = textbox_work.Text;
            addrow["Group"] = textbox_group.Text;
            datatable_customers.Rows.Add(addrow);
            save_datatable_to_txtfile(AppDomain.CurrentDomain.BaseDirectory + "customers.txt");
            Response.Redirect("default.aspx");
        }
    }
}
