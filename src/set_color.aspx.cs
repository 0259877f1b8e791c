/*
 * Lets a session with an id edit the text that goes with each of twelve colors kept in colors.txt,
 * one color and text pair per line. Page_Load needs Session["id"] and reloads the whole file into
 * datatable_colors on every request. On the first request it paints label N and fills textbox N
 * from row N-1. On submit, the trimmed textbox values replace the Text column and the table is
 * written back over the file. Both buttons return to medical_record.aspx with the id put back in
 * session.
 */
using System;
using System.Data;
using System.IO;

using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace BriveVan
{
    public class set_color : System.Web.UI.Page
    {
        /// <summary>
        /// Copied from Session["id"] on every request and written back to the session before
        /// leaving the page.
        /// </summary>
        private string customer_id;
        /// <summary>
        /// Rebuilt from colors.txt on each request, postbacks included, so a submit edits the
        /// file's current rows. Row index N-1 belongs to label N and textbox N.
        /// </summary>
        private DataTable datatable_colors;

        protected HtmlForm form1;
        protected Label label1;
        protected TextBox textbox1;
        protected Label label2;
        protected TextBox textbox2;
        protected Label label3;
        protected TextBox textbox3;
        protected Label label4;
        protected TextBox textbox4;
        protected Label label5;
        protected TextBox textbox5;
        protected Label label6;
        protected TextBox textbox6;
        protected Label label7;
        protected TextBox textbox7;
        protected Label label8;
        protected TextBox textbox8;
        protected Label label9;
        protected TextBox textbox9;
        protected Label label10;
        protected TextBox textbox10;
        protected Label label11;
        protected TextBox textbox11;
        protected Label label12;
        protected TextBox textbox12;
        protected Button button_cancel;
        protected Button button_submit;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Response.Redirect with one argument ends the request, so the ToString below only
            // runs when an id is present.
            if (Session["id"] == null) { Response.Redirect("default.aspx"); }

            customer_id = Session["id"].ToString();

            // Loaded before the IsPostBack check because the submit handler, which runs after
            // Page_Load, writes into this table.
            datatable_colors = get_datatable_from_txtfile(AppDomain.CurrentDomain.BaseDirectory + "colors.txt");

            // Only the first request fills the controls. On postback the textboxes keep what the
            // user typed, and button_submit_Click reads those values.
            if (!IsPostBack)
            {
                // Needs at least twelve rows, since a shorter file makes Rows[11] throw. The Color
                // field is stored without '#' and the '#' is added here, so a field "abc" becomes
                // "#abc".
                label1.BackColor = System.Drawing.Color.FromName("#" + datatable_colors.Rows[0]["Color"].ToString());
                label2.BackColor = System.Drawing.Color.FromName("#" + datatable_colors.Rows[1]["Color"].ToString());
                label3.BackColor = System.Drawing.Color.FromName("#" + datatable_colors.Rows[2]["Color"].ToString());
                label4.BackColor = System.Drawing.Color.FromName("#" + datatable_colors.Rows[3]["Color"].ToString());
                label5.BackColor = System.Drawing.Color.FromName("#" + datatable_colors.Rows[4]["Color"].ToString());
                label6.BackColor = System.Drawing.Color.FromName("#" + datatable_colors.Rows[5]["Color"].ToString());
                label7.BackColor = System.Drawing.Color.FromName("#" + datatable_colors.Rows[6]["Color"].ToString());
                label8.BackColor = System.Drawing.Color.FromName("#" + datatable_colors.Rows[7]["Color"].ToString());
                label9.BackColor = System.Drawing.Color.FromName("#" + datatable_colors.Rows[8]["Color"].ToString());
                label10.BackColor = System.Drawing.Color.FromName("#" + datatable_colors.Rows[9]["Color"].ToString());
                label11.BackColor = System.Drawing.Color.FromName("#" + datatable_colors.Rows[10]["Color"].ToString());
                label12.BackColor = System.Drawing.Color.FromName("#" + datatable_colors.Rows[11]["Color"].ToString());

                // The text color equals the background color, so each label renders as a solid
                // swatch of its row's color.
                label1.ForeColor = System.Drawing.Color.FromName("#" + datatable_colors.Rows[0]["Color"].ToString());
                label2.ForeColor = System.Drawing.Color.FromName("#" + datatable_colors.Rows[1]["Color"].ToString());
                label3.ForeColor = System.Drawing.Color.FromName("#" + datatable_colors.Rows[2]["Color"].ToString());
                label4.ForeColor = System.Drawing.Color.FromName("#" + datatable_colors.Rows[3]["Color"].ToString());
                label5.ForeColor = System.Drawing.Color.FromName("#" + datatable_colors.Rows[4]["Color"].ToString());
                label6.ForeColor = System.Drawing.Color.FromName("#" + datatable_colors.Rows[5]["Color"].ToString());
                label7.ForeColor = System.Drawing.Color.FromName("#" + datatable_colors.Rows[6]["Color"].ToString());
                label8.ForeColor = System.Drawing.Color.FromName("#" + datatable_colors.Rows[7]["Color"].ToString());
                label9.ForeColor = System.Drawing.Color.FromName("#" + datatable_colors.Rows[8]["Color"].ToString());
                label10.ForeColor = System.Drawing.Color.FromName("#" + datatable_colors.Rows[9]["Color"].ToString());
                label11.ForeColor = System.Drawing.Color.FromName("#" + datatable_colors.Rows[10]["Color"].ToString());
                label12.ForeColor = System.Drawing.Color.FromName("#" + datatable_colors.Rows[11]["Color"].ToString());

                textbox1.Text = datatable_colors.Rows[0]["Text"].ToString();
                textbox2.Text = datatable_colors.Rows[1]["Text"].ToString();
                textbox3.Text = datatable_colors.Rows[2]["Text"].ToString();
                textbox4.Text = datatable_colors.Rows[3]["Text"].ToString();
                textbox5.Text = datatable_colors.Rows[4]["Text"].ToString();
                textbox6.Text = datatable_colors.Rows[5]["Text"].ToString();
                textbox7.Text = datatable_colors.Rows[6]["Text"].ToString();
                textbox8.Text = datatable_colors.Rows[7]["Text"].ToString();
                textbox9.Text = datatable_colors.Rows[8]["Text"].ToString();
                textbox10.Text = datatable_colors.Rows[9]["Text"].ToString();
                textbox11.Text = datatable_colors.Rows[10]["Text"].ToString();
                textbox12.Text = datatable_colors.Rows[11]["Text"].ToString();
            }
        }

        /// <summary>
        /// Parses each line into the Color and Text columns by splitting on '|'. For example,
        /// "abc|note" gives Color "abc" and Text "note". A line without '|' fills only Color and
        /// leaves Text DBNull. A line with three or more fields throws, because datarow[2] does not
        /// exist.
        /// </summary>
        private DataTable get_datatable_from_txtfile(string path)
        {
            DataTable datatable = new DataTable();

            using(StreamReader sr =new StreamReader(path))
            {
                datatable.Columns.Add("Color");
                datatable.Columns.Add("Text");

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
        /// Overwrites the file with one line per row and joins the columns with '|'. DBNull cells
        /// are written as empty fields. Any '|' inside a value becomes the full-width '｜', so the
        /// reader's Split('|') still sees two fields: Color "abc" with Text "a|b" is saved as
        /// "abc|a｜b".
        /// </summary>
        private void save_datatable_to_txtfile(string path)
        {
            StreamWriter sw = new StreamWriter(path, false);

            foreach (DataRow datarow in datatable_colors.Rows)
            {
                for (int i = 0; i < datatable_colors.Columns.Count; i++)
                {
                    if (!Convert.IsDBNull(datarow[i]))
                    {
                        sw.Write(datarow[i].ToString().Replace("|", "｜"));
                    }

                    // The separator goes only between columns, so a two-column row gets exactly
                    // one '|'.
                    if (i < datatable_colors.Columns.Count - 1) { sw.Write("|"); }
                }

                // Each row ends with a newline, and the reader stops at EndOfStream after the last
                // one, so no empty row is read back.
                sw.Write(sw.NewLine);
            }

            sw.Close();
        }

        protected void button_cancel_Click(object sender, EventArgs e)
        {
            // Puts the id back in session before moving on so the next page still sees it.
            Session["id"] = customer_id;
            Response.Redirect("medical_record.aspx");
        }

        protected void button_submit_Click(object sender, EventArgs e)
        {
            // Only Text comes from the form, and Trim drops surrounding whitespace. The Color
            // column keeps the values just read from the file.
            datatable_colors.Rows[0]["Text"] = textbox1.Text.Trim();
            datatable_colors.Rows[1]["Text"] = textbox2.Text.Trim();
            datatable_colors.Rows[2]["Text"] = textbox3.Text.Trim();
            datatable_colors.Rows[3]["Text"] = textbox4.Text.Trim();
            datatable_colors.Rows[4]["Text"] = textbox5.Text.Trim();
            datatable_colors.Rows[5]["Text"] = textbox6.Text.Trim();
            datatable_colors.Rows[6]["Text"] = textbox7.Text.Trim();
            datatable_colors.Rows[7]["Text"] = textbox8.Text.Trim();
            datatable_colors.Rows[8]["Text"] = textbox9.Text.Trim();
            datatable_colors.Rows[9]["Text"] = textbox10.Text.Trim();
            datatable_colors.Rows[10]["Text"] = textbox11.Text.Trim();
            datatable_colors.Rows[11]["Text"] = textbox12.Text.Trim();

            // Saved before redirecting because Redirect ends the request.
            save_datatable_to_txtfile(AppDomain.CurrentDomain.BaseDirectory + "colors.txt");

            Session["id"] = customer_id;
            Response.Redirect("medical_record.aspx");
        }
    }
}
