/*
 * Exercises the customer create and update forms through site_client against the running site,
 * checking both the pages it lands on and the customers.txt lines each post leaves behind. Most
 * tests start from the three customers the site_test constructor writes, so expected ids, row
 * targets and line indexes depend on that fixture; the first test overwrites it.
 */
using System.Collections.Generic;
using Xunit;

namespace BriveVan.Tests
{
    public class customer_form_tests : site_test
    {
        /// <summary>
        /// Builds the fields both customer forms post, keyed by input name; the id textbox is left
        /// out, so the id posted is whatever the page itself rendered.
        /// </summary>
        static Dictionary<string, string> customer_fields(string name, string gender, string phone, string work, string group) => new()
        {
            ["textbox_name"] = name, ["textbox_gender"] = gender, ["textbox_phone"] = phone, ["textbox_work"] = work, ["textbox_group"] = group,
        };

        [Fact]
        public void create_shows_last_id_plus_one_appends_line_and_cancel_writes_nothing()
        {
            // Ids are out of order (c1, c9, c5); the expected c6 shows the new id follows the last
            // line of the file, not the highest number.
            write("customers.txt", "c1|王小明|男|0912345678|工程師|甲組", "c9|李美華|女|0922333444|教師|乙組", "c5|陳大同|男|0933555666|醫師|甲組");
            browser.open("Default.aspx").post("button_create");
            Assert.Equal("create_customer.aspx", browser.page_name);
            Assert.Equal("c6", browser.value("textbox_id"));
            browser.post("button_cancel");
            Assert.Equal("default.aspx", browser.page_name);
            Assert.Equal(3, read("customers.txt").Length);

            browser.post("button_create").post("button_submit", fields: customer_fields("林小華", "女", "0955111222", "護理師|組長", "丙組"));
            Assert.Equal("default.aspx", browser.page_name);
            Assert.Equal("c6|林小華|女|0955111222|護理師｜組長|丙組", read("customers.txt")[3]);
            // Column 0 is skipped; the customer fields start at column 1.
            Assert.Equal(new[] { "c6", "林小華", "女", "0955111222", "護理師｜組長", "丙組" }, browser.table("gridview_customers")[3][1..]);
            Assert.Contains(browser.page.QuerySelectorAll("#dropdownlist_groups option"), option => option.TextContent == "丙組");
        }

        [Fact]
        public void create_on_empty_customer_file_starts_at_c1()
        {
            // With no lines given, write leaves customers.txt empty.
            write("customers.txt");
            browser.open("Default.aspx").post("button_create");
            Assert.Equal("c1", browser.value("textbox_id"));
        }

        [Fact]
        public void update_asks_to_confirm_cancel_unlocks_and_second_submit_writes()
        {
            browser.open("Default.aspx").post("gridview_customers$ctl03$button_update");
            Assert.Equal("update_customer.aspx", browser.page_name);
            Assert.Equal(new[] { "c2", "李美華", "0922333444" }, new[] { browser.value("textbox_id"), browser.value("textbox_name"), browser.value("textbox_phone") });

            // The first submit only shows the confirmation label and disables the inputs; nothing
            // is written yet.
            browser.post("button_submit", fields: customer_fields("李美華", "女", "0999000111", "校長", "乙組"));
            Assert.NotNull(browser.text("label_confirm"));
            Assert.True(browser.page.GetElementById("textbox_phone").HasAttribute("disabled"));
            // The first cancel leaves the confirmation step and re-enables the inputs; the second
            // cancel leaves the form.
            browser.post("button_cancel");
            Assert.Null(browser.text("label_confirm"));
            Assert.False(browser.page.GetElementById("textbox_phone").HasAttribute("disabled"));
            browser.post("button_cancel");
            Assert.Equal("default.aspx", browser.page_name);
            Assert.Equal("c2|李美華|女|0922333444|教師|乙組", read("customers.txt")[1]);

            // The second submit adds no fields, and site_client skips disabled inputs, so the new
            // values are not resent with it.
            browser.post("gridview_customers$ctl03$button_update")
                .post("button_submit", fields: customer_fields("李美華", "女", "0999000111", "校長|主任", "乙組"))
                .post("button_submit");
            Assert.Equal("default.aspx", browser.page_name);
            // The whole file is compared, so c1 and c3 must stay untouched and in order.
            Assert.Equal(new[] { "c1|王小明|男|0912345678|工程師|甲組", "c2|李美華|女|0999000111|校長｜主任|乙組", "c3|陳大同|男|0933555666|醫師|甲組" }, read("customers.txt"));
        }

        [Theory]
        [InlineData("create_customer.aspx")]
        [InlineData("update_customer.aspx")]
        public void guard_form_without_session_goes_to_default(string form)
        {
            // Opening a form directly, without going through the list first in this client's
            // session, must end on default.aspx.
            Assert.Equal("default.aspx", browser.open(form).page_name);
        }
    }
}
