/*
 * Shows one customer's details and the dated records of that customer and of others in the same
 * Group. The customer's own entry is always checked in a checkbox list, and group members can be
 * checked to add their records. Page_Load reads customers.txt, fills the text boxes and
 * dict_group_members, then reads records.txt, keeping only lines whose second field is an ID in
 * that dictionary and replacing it with the member's name, so the customer step must run first.
 * colors.txt supplies words to highlight in notes, and the grid is rebuilt from the checked
 * members on every load. The create button passes the date, name and any existing record for today
 * to create_record through Session.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

//AppDomain.CurrentDomain.BaseDirectory 帶出專案根目錄

namespace BriveVan
{
    public partial class medical_record : System.Web.UI.Page
    {
        //取得customer檔案內容
        DataTable datatable_customers;
        /// <summary>
        /// Maps customer ID to Name for the current customer and for every other customer in the
        /// same Group; it is rebuilt on each request because nothing persists it.
        /// </summary>
        private Dictionary<string, string> dict_group_members = new Dictionary<string, string>();
        private DataTable datatable_records;
        /// <summary>
        /// Rows of Color and Text read from colors.txt; each non-blank Text found in a note is
        /// wrapped in a font tag with its Color.
        /// </summary>
        private DataTable datatable_colors;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Redirect ends the request, so the Session read below is not reached without an ID.
            if (Session["id"] == null)
            {
                Response.Redirect("default.aspx");
            }

            textbox_id.Text = Session["id"].ToString();

            //進資料表格
            datatable_customers = get_customers_datatable_from_txtfile(AppDomain.CurrentDomain.BaseDirectory + "customers.txt");
            // Checkbox items are added only on the first request; on postbacks the list and its
            // check states come back from view state, while the dictionary still has to be
            // refilled.
            fill_customer_info_by_id(!IsPostBack);

            //病例記錄
            datatable_records = get_records_datatable_from_txtfile(AppDomain.CurrentDomain.BaseDirectory + "records.txt");

            //顏色文字
            datatable_colors = get_colors_datatable_from_txtfile(AppDomain.CurrentDomain.BaseDirectory + "colors.txt");
            
            // Called directly on every load so the grid reflects the current check states even
            // when no change event fires; the handler does not use its arguments.
            checkboxlist_group_members_SelectedIndexChanged(null, null);
        }

        private DataTable get_customers_datatable_from_txtfile(string path)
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
            return dt;
        }

        private DataTable get_records_datatable_from_txtfile(string path)
        {
            DataTable dt = new DataTable();
            using (StreamReader sr = new StreamReader(@path))
            {
                dt.Columns.Add("Date");
                dt.Columns.Add("Name");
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
                    // Lines for customers outside the group are dropped. E.g. with
                    // {"c1":"Amy","c4":"Ben"}, a line whose second field is c4 is kept and shows
                    // Ben, and a line with c9 is skipped.
                    if(dict_group_members.ContainsKey(dr["Name"].ToString()))
                        //這段主要是用id帶出群組成員的Name
                    {
                        dr["Name"] = dict_group_members[dr["Name"].ToString()];
                        dt.Rows.Add(dr);
                    }
                }
            }
            return dt;
        }

        private DataTable get_colors_datatable_from_txtfile(string path)
        {
            DataTable dt = new DataTable();
            using (StreamReader sr = new StreamReader(@path))
            {
                dt.Columns.Add("Color");
                dt.Columns.Add("Text");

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

        //每次要填checkboxlist的group member都會經過方法checkboxlist_group_members_SelectedIndexChanged
        protected void checkboxlist_group_members_SelectedIndexChanged(object sender, EventArgs e)
        {
            DataTable records = new DataTable();
            records.Columns.Add("Date");
            records.Columns.Add("Name");
            records.Columns.Add("Note");
            records.Columns.Add("Charge");

            foreach (DataRow each_record in datatable_records.Rows)
            {
                ListItem li = new ListItem(each_record["Name"].ToString());
                // ListItem equality compares Text and Value, and both equal the name for items
                // added from a string, so this finds the member's checkbox by name; when two
                // members share a name, the first item decides.
                int index = checkboxlist_group_members.Items.IndexOf(li);
                if(index >= 0 && checkboxlist_group_members.Items[index].Selected == true)
                    //這個條件有被勾選
                {
                    DataRow dr = records.NewRow();
                    dr.ItemArray = each_record.ItemArray;

                    //針對checkboxlist中也有選取的，在記錄存選取顏色格式的標記
                    string note = HttpUtility.HtmlEncode(dr["Note"].ToString());
                    foreach (DataRow each_color in datatable_colors.Rows)
                    {
                        if(each_color["Text"].ToString().Trim() != "")
                        {
                            string color_text = HttpUtility.HtmlEncode(each_color["Text"].ToString());
                            note = note.Replace(
                                color_text, 
                                string.Format("<font color=\"#{0}\">{1}</font>", 
                                HttpUtility.HtmlAttributeEncode(each_color["Color"].ToString()), color_text));
                        }
                    }
                    dr["Note"] = note;
                    records.Rows.Add(dr);
                }
            }

            // Dates are yyyy/MM/dd strings, so a descending text sort lists the newest first; the
            // grid binds through the table's DefaultView, which carries this sort.
            records.DefaultView.Sort = "Date DESC";        
            //依遞減，也可以DESC改ASC
            gridview_records.DataSource = records;
            gridview_records.DataBind();
        }

        /// <summary>
        /// The first loop finds the customer whose ID matches textbox_id and copies its fields. The
        /// second loop adds everyone else whose Group equals that customer's Group. If no ID
        /// matches, no fields are overwritten, and the group search uses whatever textbox_group
        /// already holds.
        /// </summary>
        private void fill_customer_info_by_id(bool addlist)
        {
            foreach (DataRow each_customer in datatable_customers.Rows)
            {
                //確認客戶名稱
                if (each_customer["ID"].ToString() == textbox_id.Text)
                {
                    //若找到matching ID後，將其他欄位填入textbox中
                    textbox_name.Text = each_customer["Name"].ToString();
                    textbox_gender.Text = each_customer["Gender"].ToString();
                    textbox_phone.Text = each_customer["Phone"].ToString();
                    textbox_work.Text = each_customer["Work"].ToString();
                    textbox_group.Text = each_customer["Group"].ToString();
                    if (addlist)
                    {
                        checkboxlist_group_members.Items.Add(each_customer["Name"].ToString());
                        // Index 0 is always the current customer because it is added before any
                        // group member; it is checked and disabled so it cannot be unchecked.
                        checkboxlist_group_members.Items[0].Selected = true;
                        checkboxlist_group_members.Items[0].Enabled = false;
                    }
                    dict_group_members[each_customer["ID"].ToString()] = each_customer["Name"].ToString();
                    break;
                }
            }
            //檢查同一個群聚的人
            foreach (DataRow each_customer in datatable_customers.Rows)
            {
                //確認客戶群聚
                if (each_customer["Group"].ToString() == textbox_group.Text
                    && each_customer["ID"].ToString() != textbox_id.Text)
                {
                    if (addlist)
                    {
                        checkboxlist_group_members.Items.Add(each_customer["Name"].ToString());
                    }
                    dict_group_members[each_customer["ID"].ToString()] = each_customer["Name"].ToString();
                }
            }
        }

        protected void button_home_Click(object sender, EventArgs e)
        {
            Response.Redirect("default.aspx");
        }

        protected void button_color_Click(object sender, EventArgs e)
        {
            Response.Redirect("set_color.aspx");
        }

        protected void button_create_Click(object sender, EventArgs e)
        {
            Session["id"] = textbox_id.Text;
            // This is the same yyyy/MM/dd form that create_record uses for its date, so the lookup
            // below can match today's stored record.
            Session["date"] = DateTime.Now.ToString("yyyy/MM/dd");
            Session["name"] = textbox_name.Text;
            Session["note"] = null;
            Session["charge"] = null;

            //如果病人當天有病歷，則填入
            foreach (DataRow each_record in datatable_records.Rows)
            {
                if (each_record["Date"].ToString() == Session["date"].ToString()
                    && each_record["Name"].ToString() == Session["name"].ToString())
                {
                    Session["note"] = each_record["Note"];
                    Session["charge"] = each_record["Charge"];
                }
            }
            Response.Redirect("create_record.aspx");
        }

        protected void gridview_records_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // 這兩行是啟用 mouse over
                e.Row.Attributes["onmouseover"] =
                    "this.style.color='#0052CC';this.style.backgroundColor='#CEE1FF';";
                e.Row.Attributes["onmouseout"] =
                    "this.style.color='#000000';this.style.backgroundColor='#FFFFFF';";
            }
        }
    }
}
