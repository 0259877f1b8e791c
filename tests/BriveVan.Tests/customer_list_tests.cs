/*
 * Checks the customer list page against the site_test fixture: the full listing, the group
 * dropdown, search by part of a name or phone, and filtering by group.
 */
using System.Linq;
using Xunit;

namespace BriveVan.Tests
{
    public class customer_list_tests : site_test
    {
        string[] listed_names() => browser.table("gridview_customers").Select(row => row[2]).ToArray();

        [Fact]
        public void root_lists_every_customer_and_each_group_once_sorted()
        {
            // The empty path opens the site root, which must serve the same list as Default.aspx.
            browser.open("");
            Assert.Equal(new[] { "王小明", "李美華", "陳大同" }, listed_names());
            Assert.Equal(new[] { "c1", "王小明", "男", "0912345678", "工程師", "甲組" }, browser.table("gridview_customers")[0].Skip(1));
            var groups = browser.page.QuerySelectorAll("#dropdownlist_groups option").Select(option => option.TextContent).ToArray();
            // The placeholder option comes first, then each group once in the site's sorted order,
            // even though 甲組 is used by two customers.
            Assert.Equal(new[] { "---未指定---", "乙組", "甲組" }, groups);
        }

        [Fact]
        public void search_matches_part_of_name_or_phone_and_empty_lists_all()
        {
            browser.open("Default.aspx");
            browser.post("button_search", fields: new() { ["textbox_search"] = "小明" });
            Assert.Equal(new[] { "王小明" }, listed_names());
            // "3334" occurs inside c2's phone 0922333444, so a phone substring is enough to match.
            browser.post("button_search", fields: new() { ["textbox_search"] = "3334" });
            Assert.Equal(new[] { "李美華" }, listed_names());
            // A single space counts as an empty search and lists all three customers.
            browser.post("button_search", fields: new() { ["textbox_search"] = " " });
            Assert.Equal(3, listed_names().Length);
        }

        [Fact]
        public void group_filter_lists_only_its_members_and_unspecified_lists_all()
        {
            browser.open("Default.aspx");
            // The dropdown is the event target, as its automatic postback would send.
            browser.post(target: "dropdownlist_groups", fields: new() { ["dropdownlist_groups"] = "甲組" });
            Assert.Equal(new[] { "王小明", "陳大同" }, listed_names());
            browser.post(target: "dropdownlist_groups", fields: new() { ["dropdownlist_groups"] = "---未指定---" });
            Assert.Equal(3, listed_names().Length);
        }
    }
}
