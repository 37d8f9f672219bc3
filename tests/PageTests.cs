// Тесты страницы журнала через работающий сайт (./test.sh поднимает его с данными seed.sql)
using System.Threading.Tasks;
using Xunit;

public class PageTests
{
    /// <summary>
    /// The names reach the site through ?usverr; each test opens its own Browser with its own
    /// cookies, so sessions are not shared between tests.
    /// </summary>
    const string User = "Иванов", Accountant = "Бухгалтер", Executor = "Петров";

    [Fact]
    public async Task DocumentKind_ShowsOnlyChosenGrid_WithRowsOfUserAndHisHead()
    {
        var page = await Browser.Open(User);
        // Incoming is the default kind, so only GridView1 is rendered, highest number first; Table
        // gives null for a grid absent from the markup.
        Assert.Equal(new[] { 3, 2, 1 }, page.Numbers("GridView1"));
        Assert.Null(page.Table("GridView2"));

        await page.Choose("DropDownList1", "Исходящие");
        Assert.Equal(new[] { 3, 2, 1 }, page.Numbers("GridView2"));
        Assert.Null(page.Table("GridView1"));
        Assert.Null(page.Table("GridView3"));

        await page.Choose("DropDownList1", "Внутренние");
        Assert.Equal(new[] { 3, 2, 1 }, page.Numbers("GridView3"));
        Assert.Null(page.Table("GridView2"));
    }

    [Fact]
    public async Task Organisation_ShowsRowsOfItsNumber()
    {
        var page = await Browser.Open(User);
        await page.Choose("DropDownList2", "Вторая");
        Assert.Equal(new[] { 5 }, page.Numbers("GridView1"));

        // DropDownList2 keeps its choice because Choose reposts the other lists' selections, so
        // outgoing documents are also limited to document 5.
        await page.Choose("DropDownList1", "Исходящие");
        Assert.Equal(new[] { 5 }, page.Numbers("GridView2"));
    }

    [Fact]
    public async Task StatusFilter_GivesJustItsRows_InEachKind()
    {
        var page = await Browser.Open(User);
        foreach (var (kind, grid) in new[] { ("Входящие", "GridView1"), ("Исходящие", "GridView2"), ("Внутренние", "GridView3") })
        {
            // Incoming is already shown on the fresh page; on later passes the status chosen last
            // still applies after the kind switch until the next Choose replaces it.
            if (kind != "Входящие")
                await page.Choose("DropDownList1", kind);
            await page.Choose("DropDownList3", "Не исполненные");
            // Under control is a subset of not executed, and not executed together with executed
            // give 3, 2, 1, the unfiltered list for this user.
            Assert.Equal(new[] { 3, 1 }, page.Numbers(grid));
            await page.Choose("DropDownList3", "На контроле");
            Assert.Equal(new[] { 3 }, page.Numbers(grid));
            await page.Choose("DropDownList3", "Исполненные");
            Assert.Equal(new[] { 2 }, page.Numbers(grid));
        }
    }

    [Fact]
    public async Task Accountant_SeesEveryRowOfOrganisation()
    {
        var page = await Browser.Open(Accountant);
        Assert.Equal(new[] { 9, 8, 7, 6, 4, 3, 2, 1 }, page.Numbers("GridView1"));
        await page.Choose("DropDownList1", "Исходящие");
        Assert.Equal(new[] { 7, 6, 4, 3, 2, 1 }, page.Numbers("GridView2"));
        await page.Choose("DropDownList1", "Внутренние");
        Assert.Equal(new[] { 9, 8, 7, 6, 4, 3, 2, 1 }, page.Numbers("GridView3"));
    }

    [Fact]
    public async Task Executor_AlsoSeesRowsWhereHeActs()
    {
        // исполнитель: руководителю (2), один из ответственных в списке otvall..otvall3, pol, dop6, poluch, otprav, ispol
        var page = await Browser.Open(Executor);
        Assert.Equal(new[] { 8, 7, 6, 2 }, page.Numbers("GridView1"));
        await page.Choose("DropDownList1", "Исходящие");
        Assert.Equal(new[] { 7, 6, 2 }, page.Numbers("GridView2"));
        await page.Choose("DropDownList1", "Внутренние");
        Assert.Equal(new[] { 9, 8, 7, 6, 2 }, page.Numbers("GridView3"));
        await page.Choose("DropDownList3", "Не исполненные");
        // The status filter drops document 2, which every kind shows without a filter.
        Assert.Equal(new[] { 9, 8, 7, 6 }, page.Numbers("GridView3"));
    }

    [Fact]
    public async Task UnknownUser_GetsEmptyGrid()
    {
        var page = await Browser.Open("Никто");
        // Passes both when the grid has no rows and when it is not rendered, since Numbers turns a
        // missing table into an empty array.
        Assert.Empty(page.Numbers("GridView1"));
    }

    [Fact]
    public async Task ComputedColumns_DateAndNumber()
    {
        var table = (await Browser.Open(User)).Table("GridView1");
        // Columns are found by header text; a missing header gives index -1, and the lookups below
        // then throw and fail the test.
        int nom = 0, datt = System.Array.IndexOf(table[0], "datt"), nmm = System.Array.IndexOf(table[0], "nmm");
        // строки 2 и 1 (порядок проверяет DocumentKind_...)
        Assert.Equal(new[] { "2", "1" }, new[] { table[2][nom], table[3][nom] });
        // Row 0 holds the headers and row 1 document 3; StartsWith allows for text after the date
        // in the cell.
        Assert.StartsWith("01.01.1900", table[3][datt]);
        Assert.StartsWith("05.03.2024", table[2][datt]);
        Assert.Equal("0", table[3][nmm]);
        Assert.Equal("162", table[2][nmm]);
    }
}
