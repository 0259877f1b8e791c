/*
 * Drives the medical record page opened from the customer list: group member checkboxes that merge
 * other members' records into the grid, the colour-word page, and the per-day create_record form
 * with its calendar. Records are pipe-delimited lines of date, customer id, note and charge; the
 * grid shows them newest first with the customer's name in place of the id. The today field lets
 * tests write a record for the current date, which the create form preloads.
 */
using System;
using System.Globalization;
using System.Linq;
using Xunit;

namespace BriveVan.Tests
{
    public class medical_record_tests : site_test
    {
        /// <summary>
        /// Invariant culture keeps the slash separators the record files and the create form use.
        /// </summary>
        static readonly string today = DateTime.Now.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture);

        // 在客戶清單上點第 row 列（從 0 起），開啟該客戶的病歷
        void open_record_of_row(int row)
        {
            browser.open("Default.aspx");
            // Index row + 1 skips the header row; the row's own postback script opens the record
            // page.
            browser.click_postback(browser.page.QuerySelectorAll("#gridview_customers tr")[row + 1]);
            Assert.Equal("medical_record.aspx", browser.page_name);
        }

        /// <summary>
        /// Cells are joined by spaces and trimmed, so an empty leading cell adds no space and
        /// expected strings read as date, name, note, charge.
        /// </summary>
        string[] record_rows() => browser.table("gridview_records").Select(row => string.Join(" ", row).Trim()).ToArray();

        [Fact]
        public void row_click_opens_customer_with_group_members_and_records_newest_first()
        {
            open_record_of_row(0);
            Assert.Equal(new[] { "c1", "王小明", "甲組" }, new[] { browser.value("textbox_id"), browser.value("textbox_name"), browser.value("textbox_group") });
            var members = browser.page.QuerySelectorAll("#checkboxlist_group_members input");
            // Only members of c1's group 甲組 are listed; c2 in 乙組 is not.
            Assert.Equal(new[] { "王小明", "陳大同" }, members.Select(member => member.GetAttribute("value")));
            // The opened customer's own box is checked and disabled, while the other member starts
            // unchecked.
            Assert.True(members[0].HasAttribute("checked") && members[0].HasAttribute("disabled"));
            Assert.False(members[1].HasAttribute("checked"));
            // At first only c1's own records show, newest date first.
            Assert.Equal(new[] { "2026/03/10 王小明 發燒 500", "2026/01/05 王小明 頭痛 300" }, record_rows());
            Assert.Equal("default.aspx", browser.post("button_home").page_name);
        }

        [Fact]
        public void checking_a_member_adds_its_records_and_unchecking_removes_them()
        {
            open_record_of_row(0);
            // 開啟後才加入的同組成員不在勾選清單中，其病歷不列出
            write("customers.txt", "c1|王小明|男|0912345678|工程師|甲組", "c3|陳大同|男|0933555666|醫師|甲組", "c4|林小華|女|0955111222|護理師|甲組");
            write("records.txt", "2026/01/05|c1|頭痛|300", "2026/03/10|c1|發燒|500", "2026/02/01|c3|咳嗽|200", "2026/04/01|c4|腰痛|100");
            // The page was not reloaded after the writes, so index 1 is still 陳大同 (c3).
            var member = browser.page.GetElementById("checkboxlist_group_members_1");
            string name = member.GetAttribute("name");
            // Posting the box checked with its own name as target mimics the checkbox's automatic
            // postback.
            browser.post(target: name, fields: new() { [name] = member.GetAttribute("value") });
            // c3's record is placed between c1's two by date.
            Assert.Equal(new[] { "2026/03/10 王小明 發燒 500", "2026/02/01 陳大同 咳嗽 200", "2026/01/05 王小明 頭痛 300" }, record_rows());
            // A null value removes the field, so this post sends the box unchecked and only c1's
            // two records remain.
            browser.post(target: name, fields: new() { [name] = null });
            Assert.Equal(2, record_rows().Length);
        }

        [Fact]
        public void colour_words_are_saved_and_wrapped_in_their_colour_and_cancel_saves_nothing()
        {
            write("records.txt", "2026/01/05|c1|紅疹 <b>|300");
            // Read before any change; the first pipe field of each line is a colour code used in
            // the checks below.
            string[] colors = read("colors.txt");
            open_record_of_row(0);
            browser.post("button_color");
            Assert.Equal("set_color.aspx", browser.page_name);
            // The first colour line's code styles label1, which pairs with textbox1.
            Assert.Contains("background-color:#" + colors[0].Split('|')[0], browser.page.GetElementById("label1").GetAttribute("style"));
            browser.post("button_cancel", fields: new() { ["textbox1"] = "紅疹" });
            Assert.Equal("medical_record.aspx", browser.page_name);
            Assert.Equal(colors, read("colors.txt"));

            // Surrounding spaces should be trimmed and the half-width bar stored as a full-width
            // one.
            browser.post("button_color").post("button_submit", fields: new() { ["textbox1"] = " 紅疹 ", ["textbox2"] = "咳|嗽" });
            Assert.Equal("medical_record.aspx", browser.page_name);
            // Only the first two lines change, each keeping its colour code and replacing its
            // word.
            Assert.Equal(new[] { colors[0].Split('|')[0] + "|紅疹", colors[1].Split('|')[0] + "|咳｜嗽" }, read("colors.txt").Take(2));
            Assert.Equal(colors.Skip(2), read("colors.txt").Skip(2));
            // The second tr is the first data row, and its third cell holds the note.
            string note = browser.page.QuerySelector("#gridview_records tr:nth-child(2) td:nth-child(3)").InnerHtml;
            // The saved word is wrapped in a font tag of its colour, while the rest of the note
            // stays encoded.
            Assert.Equal($"<font color=\"#{colors[0].Split('|')[0]}\">紅疹</font> &lt;b&gt;", note);
        }

        [Fact]
        public void record_of_a_day_fills_today_updates_adds_and_picks_days_from_the_calendar()
        {
            // The second record is dated today so the create form has a day to preload.
            write("records.txt", "2026/01/05|c1|頭痛|300", $"{today}|c1|頭暈|100");
            open_record_of_row(0);
            browser.post("button_create");
            Assert.Equal("create_record.aspx", browser.page_name);
            // The create form opens on today's date and fills that day's existing record for c1.
            Assert.Equal(new[] { today, "王小明", "100" }, new[] { browser.value("textbox_date"), browser.value("textbox_name"), browser.value("textbox_charge") });
            Assert.Equal("頭暈", browser.page.GetElementById("textbox_note").TextContent.Trim());
            // The calendar is not rendered until button_date is pressed.
            Assert.Null(browser.page.GetElementById("calendar_date"));
            // Cancel discards the edited charge, leaving both lines unchanged.
            browser.post("button_cancel", fields: new() { ["textbox_charge"] = "999" });
            Assert.Equal(new[] { "2026/01/05|c1|頭痛|300", $"{today}|c1|頭暈|100" }, read("records.txt"));

            // Submitting for a day that already has a record replaces its line in place at index 1
            // instead of appending.
            browser.post("button_create").post("button_submit", fields: new() { ["textbox_charge"] = "150" });
            Assert.Equal("medical_record.aspx", browser.page_name);
            Assert.Equal($"{today}|c1|頭暈|150", read("records.txt")[1]);
            Assert.Contains($"{today} 王小明 頭暈 150", record_rows());

            browser.post("button_create").post("button_date");
            Assert.NotNull(browser.page.GetElementById("dropdownlist_year"));
            // Year and month are each sent as their own postback, as their automatic postbacks
            // would be.
            browser.post(target: "dropdownlist_year", fields: new() { ["dropdownlist_year"] = "2025" })
                .post(target: "dropdownlist_month", fields: new() { ["dropdownlist_month"] = "01" });
            Assert.Contains("2025年1月", browser.text("calendar_date"));
            // Picking day 6 gives 2025/01/06 and hides the calendar again.
            browser.click_postback(browser.page.QuerySelectorAll("#calendar_date a").First(day => day.TextContent == "6"));
            Assert.Equal("2025/01/06", browser.value("textbox_date"));
            Assert.Null(browser.page.GetElementById("calendar_date"));
            // No charge is entered, so the stored line ends with an empty charge field.
            browser.post("button_submit", fields: new() { ["textbox_note"] = "回診|複查" });
            // A day without a record is appended as a new third line.
            Assert.Equal("2025/01/06|c1|回診｜複查|", read("records.txt")[2]);
            Assert.Contains("2025/01/06 王小明 回診｜複查", record_rows());

            // Only the month is changed, so the year is whatever the dropdown already selects; day
            // 5 then loads the existing 2026/01/05 record.
            browser.post("button_create").post("button_date").post(target: "dropdownlist_month", fields: new() { ["dropdownlist_month"] = "01" });
            browser.click_postback(browser.page.QuerySelectorAll("#calendar_date a").First(day => day.TextContent == "5"));
            // Picking a day that has a record fills its charge and note from that line.
            Assert.Equal(new[] { "2026/01/05", "300" }, new[] { browser.value("textbox_date"), browser.value("textbox_charge") });
            Assert.Equal("頭痛", browser.page.GetElementById("textbox_note").TextContent.Trim());
        }

        [Fact]
        public void submitting_empty_note_and_charge_deletes_the_day_or_writes_nothing()
        {
            write("records.txt", "2026/01/05|c1|頭痛|300", $"{today}|c1|頭暈|100");
            open_record_of_row(0);
            // A blank note and blank charge delete today's line.
            browser.post("button_create").post("button_submit", fields: new() { ["textbox_note"] = " ", ["textbox_charge"] = "" });
            Assert.Equal(new[] { "2026/01/05|c1|頭痛|300" }, read("records.txt"));
            // Repeating once the day has no record leaves the file unchanged.
            browser.post("button_create").post("button_submit", fields: new() { ["textbox_note"] = "", ["textbox_charge"] = " " });
            Assert.Equal(new[] { "2026/01/05|c1|頭痛|300" }, read("records.txt"));
        }
    }
}
