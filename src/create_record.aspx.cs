/*
 * Edits the single note-and-charge record of one customer on one date, stored as
 * Date|ID|Note|Charge lines in records.txt. The customer ID, date, name and any existing note and
 * charge arrive through Session from the medical record page, and the form is filled from them
 * only on the first request. records.txt is reloaded on each request. Picking a date from the
 * toggled calendar refills the fields from that table. Submit updates, deletes or adds a row,
 * rewrites the whole file and returns to the medical record page with Session["id"] restored.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace BriveVan
{
    public partial class create_record : System.Web.UI.Page
    {
        /// <summary>
        /// Copied from Session["id"] on each load; the cancel and submit handlers write it back so
        /// medical_record finds it.
        /// </summary>
        private string customer_id;
        private DataTable datatable_records;

        protected void Page_Load(object sender, EventArgs e)
        {
            if(Session["id"] == null)
            {
                Response.Redirect("default.aspx");
            }

            customer_id = Session["id"].ToString();

            if (!IsPostBack)
            {
                // Session["date"] and Session["name"] must be set before arriving here, as
                // medical_record's create button does; a null value throws on ToString.
                textbox_date.Text = Session["date"].ToString();
                textbox_name.Text = Session["name"].ToString();

                if (Session["note"] == null)
                {
                    textbox_note.Text = "";
                }
                else
                {
                    textbox_note.Text = Session["note"].ToString();
                }

                if (Session["charge"] == null)
                {
                    textbox_charge.Text = "";
                }
                else
                {
                    textbox_charge.Text = Session["charge"].ToString();
                }

                // Years run from 1950 through the current year, and the current year is
                // preselected.
                for (int i = 1950; i <= System.DateTime.Now.Year; i++)
                {
                    dropdownlist_year.Items.Add(i.ToString());
                }
                foreach (ListItem li in dropdownlist_year.Items)
                {
                    string year = li.Text;
                    if (year == System.DateTime.Now.ToString("yyyy"))
                    {
                        li.Selected = true;
                    }
                }

                for (int i = 1; i < 13; i++)
                {
                    // D2 pads the months to "01".."12", so the text equals
                    // DateTime.Now.ToString("MM") below and still parses with int.Parse.
                    dropdownlist_month.Items.Add(String.Format("{0:D2}", i));
                }
                foreach (ListItem li in dropdownlist_month.Items)
                {
                    string month = li.Text;
                    if (month == System.DateTime.Now.ToString("MM"))
                    {
                        li.Selected = true;
                    }
                }
            }
            // Loaded on postbacks too, because the submit and calendar handlers read it.
            datatable_records = get_datatable_from_txtfile(AppDomain.CurrentDomain.BaseDirectory + "records.txt");
        }

        /// <summary>
        /// Column 1 holds the customer ID that button_submit_Click writes; medical_record reads the
        /// same position as Name and maps it to a name through its ID dictionary.
        /// </summary>
        private DataTable get_datatable_from_txtfile(string path)
        {
            DataTable dt = new DataTable();
            using (StreamReader sr = new StreamReader(@path))
            {
                dt.Columns.Add("Date");
                dt.Columns.Add("ID");
                dt.Columns.Add("Note");
                dt.Columns.Add("Charge");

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
            return dt;
        }

        private void save_datatable_to_txtfile(string path)
        {
            System.IO.StreamWriter objWriter = new System.IO.StreamWriter(path, false);
            foreach (DataRow dr in datatable_records.Rows)
            {
                for (int i = 0; i < datatable_records.Columns.Count; i++)
                {
                    if (!Convert.IsDBNull(dr[i]))
                    {
                        objWriter.Write(dr[i].ToString().Replace("|", "｜"));
                    }
                    if (i < datatable_records.Columns.Count - 1)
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
            Session["id"] = customer_id;
            Response.Redirect("medical_record.aspx");
        }

        protected void button_submit_Click(object sender, EventArgs e)
        {
            bool exist = false;
            foreach (DataRow record_row in datatable_records.Rows)
            {
                // A match on date and customer is edited in place, so the file keeps at most one
                // line per customer per date through this page.
                if((record_row["Date"].ToString() == textbox_date.Text)
                    && (record_row["ID"].ToString() == customer_id))
                {
                    // A blank note together with a blank charge means delete the record; otherwise
                    // both fields are replaced, the note untrimmed and the charge trimmed.
                    if ((textbox_note.Text.Trim() != "") || (textbox_charge.Text.Trim() != ""))
                    {
                        //Table裡的欄位
                        record_row["Note"] = textbox_note.Text;
                        record_row["Charge"] = textbox_charge.Text.Trim();
                    }
                    else
                    {
                        datatable_records.Rows.Remove(record_row);
                    }                   
                    exist = true;
                    // The loop must end right after Remove, because continuing a foreach over a
                    // modified row collection throws.
                    break;
                }
            }

            if (!exist)
            {
                // When no record exists and both fields are blank, no row is added and the file is
                // rewritten unchanged.
                if ((textbox_note.Text.Trim() != "") || (textbox_charge.Text.Trim() != ""))
                {
                    DataRow add_row = datatable_records.NewRow();
                    add_row["Date"] = textbox_date.Text;
                    add_row["ID"] = customer_id;
                    add_row["Note"] = textbox_note.Text;
                    add_row["Charge"] = textbox_charge.Text.Trim();
                    datatable_records.Rows.Add(add_row);
                }
            }

            save_datatable_to_txtfile(AppDomain.CurrentDomain.BaseDirectory + "records.txt");
            Session["id"] = customer_id;
            Response.Redirect("medical_record.aspx");
        }

        protected void calendar_date_SelectionChanged(object sender, EventArgs e)
        {
            // TodaysDate sets the month the calendar shows, so reopening the picker starts at the
            // last chosen date.
            calendar_date.TodaysDate = calendar_date.SelectedDate;
            // This is the same yyyy/MM/dd form that medical_record writes into Session["date"], so
            // string comparisons against stored dates match.
            textbox_date.Text = calendar_date.SelectedDate.ToString("yyyy/MM/dd");

            textbox_note.Text = "";
            textbox_charge.Text = "";
            // The fields show the stored record for the newly chosen date, or stay blank when none
            // exists.
            foreach (DataRow record_row in datatable_records.Rows)
            {
                if ((record_row["Date"].ToString() == textbox_date.Text) && (record_row["ID"].ToString() == customer_id))
                {
                    textbox_note.Text = record_row["Note"].ToString();
                    textbox_charge.Text = record_row["Charge"].ToString();
                    break;
                }
            }

            //結束選取日期
            button_date.Text = "選取日期";
            calendar_date.Visible = false;
            dropdownlist_year.Visible = false;
            dropdownlist_month.Visible = false;
        }

        protected void dropdownlist_year_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Setting TodaysDate to the first day of the chosen month moves the calendar to that
            // month; e.g. year 2010 and month "03" show March 2010.
            calendar_date.TodaysDate = new DateTime(int.Parse(dropdownlist_year.SelectedItem.Text), int.Parse(dropdownlist_month.SelectedItem.Text), 1);
        }

        protected void dropdownlist_month_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Same as the year handler, so a change to either dropdown uses both current
            // selections.
            calendar_date.TodaysDate = new DateTime(int.Parse(dropdownlist_year.SelectedItem.Text), int.Parse(dropdownlist_month.SelectedItem.Text), 1);
        }

        protected void button_date_Click(object sender, EventArgs e)
        {
            // The calendar and both dropdowns are always shown or hidden together, and the button
            // text follows the state.
            if(calendar_date.Visible == true)
            {
                button_date.Text = "選取日期";
                calendar_date.Visible = false;
                dropdownlist_year.Visible = false;
                dropdownlist_month.Visible = false;
            }
            else
            {
                button_date.Text = "取消選取日期";
                calendar_date.Visible = true;
                dropdownlist_year.Visible = true;
                dropdownlist_month.Visible = true;
            }
        }
    }
}
