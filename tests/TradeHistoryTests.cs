/*
 * Drives the trade history page end to end through Browser, with a new signed-in session in each
 * test, and checks the lists, filters, validation messages, grid cells, revision details, links,
 * cancellation, paging and error logging. Cells are read by position: 3 is the application number,
 * 13 the status, 18 the application type, 1 the cancel box and 2 the modify link. Dates are built
 * with Day relative to today, so the expected rows hold on any day the tests run.
 */
using System.Globalization;
using static Browser;

/// <summary>
/// The trade history page's jobs, run against the site that ./test started on a freshly seeded database
/// (db/seed.sql). The bids that Cancel changes (1007, 1008, 1019 and 1020) are read by no other test.
/// </summary>
public class TradeHistoryTests
{
    /// <summary>
    /// These are the posted form field names; a $ joins a user control's id to its inner control's
    /// id.
    /// </summary>
    const string From = "txtFromDate$txtDate", To = "txtToDate$txtDate", ClientId = "ClientIdSearchUC$txtClientId";
    static readonly (string, string) Submit = ("btnSubmit", "Submit");

    /// <summary>
    /// Day(-1) is yesterday and Day(1) tomorrow; the invariant culture keeps the slashes whatever
    /// the machine's culture.
    /// </summary>
    static string Day(int days) => DateTime.Today.AddDays(days).ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);

    [Fact]
    public void ListsStartWithAllThenHoldTheIPOsExchangesAndFiveStatuses()
    {
        var admin = new Browser("ADMIN");
        // Each list starts with the -1 entry, which GetTradeHistory treats as no filter.
        Assert.Equal(new[] { "-1:ALL", "ALPHA:ALPHA", "BETA:BETA", "GAMMA:GAMMA" }, admin.Options("ddlIPOCode"));
        Assert.Equal(new[] { "-1:ALL", "1:NSE", "2:BSE" }, admin.Options("ddlExch"));
        Assert.Equal(new[] { "-1:ALL", "C:Cancelled", "CF:Confirmed", "M:Modified", "P:Pending", "REJ:Rejected" }, admin.Options("ddlStatus"));
    }

    [Fact]
    public void FirstLoadListsTodaysBidsOfTheClientOrOfEveryClientForTheAdmin()
    {
        var client = new Browser("C1");
        // The first GET fills both date boxes with today, so only today's bids are listed, newest
        // first.
        Assert.Equal(Day(0), Attr(client.Input(From), "value"));
        Assert.Equal(Day(0), Attr(client.Input(To), "value"));
        Assert.Equal(new[] { "1006", "1005", "1004", "1003", "1002", "1001" }, client.ApplicationNos);

        var admin = new Browser("ADMIN");
        Assert.Equal(new[] { "1016", "1015", "1014", "1013", "1012", "1011", "1010", "1009", "1008", "1007" }, admin.ApplicationNos);
        // Distinct keeps the order in which values are first seen, so C3 coming before C2 means
        // the newest bid is C3's.
        Assert.Equal(new[] { "C3", "C2" }, admin.Rows.Select(row => Text(row[11])).Distinct());
    }

    [Fact]
    public void AClientSeesOnlyItsOwnBidsWhateverClientItChooses()
    {
        var client = new Browser("C1");
        // The non-admin's choice of client C3 is ignored, and its own bids come back.
        client.Post(("rblClient", "1"), (ClientId, "C3"), Submit);
        Assert.Equal(new[] { "1006", "1005", "1004", "1003", "1002", "1001" }, client.ApplicationNos);
    }

    [Fact]
    public void SubmitListsExactlyTheBidsThatMatchTheFilters()
    {
        var admin = new Browser("ADMIN");
        // Every filter is applied at once over a past range, and only one bid passes all of them.
        admin.Post(("ddlIPOCode", "ALPHA"), ("ddlExch", "2"), ("ddlStatus", "P"), (From, Day(-3)), (To, Day(-1)), Submit);
        Assert.Equal(new[] { "1018" }, admin.ApplicationNos);

        // The client's group is selected for it, whatever group was chosen.
        admin = new Browser("ADMIN");
        // C1 is not in G2, so the query in ValidateClientId falls back to the client's first
        // group, G1.
        admin.Post(("rblClient", "1"), (ClientId, "C1"), ("ClientIdSearchUC$ddlGroupId", "G2"), Submit);
        Assert.Equal(new[] { "1006", "1005", "1004", "1003", "1002", "1001" }, admin.ApplicationNos);
        Assert.Contains("<option selected=\"selected\" value=\"G1\">Group One</option>", admin.Html);
        // The client choice stays posted from the page as it stands, and Manual drops the Cut-Off
        // and Partial Pay bids 1002 and 1003.
        admin.Post(("chkManual", "on"), Submit);
        Assert.Equal(new[] { "1006", "1005", "1004", "1001" }, admin.ApplicationNos);
    }

    [Fact]
    public void InvalidFiltersGiveTheirMessagesAndAnEmptyGrid()
    {
        var admin = new Browser("ADMIN");
        // Choosing one client with no id fails validation, and the grid is emptied rather than
        // left holding the first load's rows.
        admin.Post(("rblClient", "1"), Submit);
        Assert.Equal("Please enter ClientId", admin.Message);
        Assert.Empty(admin.Rows);

        // Switching back to all clients leaves only the reversed dates to report.
        admin.Post(("rblClient", "0"), (From, Day(-1)), (To, Day(-2)), Submit);
        Assert.Equal("From date cannot be greater than To date", admin.Message);
        Assert.Empty(admin.Rows);

        admin.Post((From, Day(1)), (To, Day(1)), Submit);
        // When both dates are in the future, both messages are reported together in one message
        // span.
        Assert.Equal("From date should be less than or equal to current date<br/><li>To date should be less than or equal to current date", admin.Message);

        // A day that does not exist fails the format check before any range check.
        admin.Post((From, "31/02/2026"), (To, Day(0)), Submit);
        Assert.Equal("Please enter valid dates (dd/mm/yyyy)", admin.Message);
    }

    [Fact]
    public void GridShowsAmountsAndLabelsAndLocksTheBidsThatCannotChange()
    {
        var client = new Browser("C1");
        string[] bid = client.Row("1001");
        // Cells 8 to 10 are the price and the two amounts; 12550.00 is 100 times the price of
        // 125.50.
        Assert.Equal(new[] { "125.50", "12550.00", "12550.00", "Pending", "Manual" }, new[] { bid[8], bid[9], bid[10], bid[13], bid[18] }.Select(Text));
        Assert.Equal("Cut-Off", Text(client.Row("1002")[18]));
        Assert.Equal("Partial Pay", Text(client.Row("1003")[18]));
        Assert.Equal((true, true), Enabled(bid));
        Assert.Equal((false, true), Enabled(client.Row("1003")));   // at the revision limit
        Assert.Equal((false, false), Enabled(client.Row("1004")));  // cancelled, and shows no revision count
        Assert.Equal("", Text(client.Row("1004")[17]));
        Assert.Equal((false, false), Enabled(client.Row("1005")));  // at the exchange, not confirmed
        Assert.Equal((false, false), Enabled(client.Row("1006")));  // its IPO ended minutes ago

        var admin = new Browser("ADMIN");
        Assert.Equal((false, true), Enabled(admin.Row("1016")));    // cancellation rejected
        Assert.Equal((false, false), Enabled(admin.Row("1011")));   // cancellation request
        // An admin sees the earlier bids only after choosing the client and moving From back to
        // yesterday.
        admin.Post(("rblClient", "1"), (ClientId, "C1"), (From, Day(-1)), Submit);
        Assert.Equal((true, true), Enabled(admin.Row("1006")));     // an admin still may on the last day
        Assert.Equal((false, false), Enabled(admin.Row("1017")));   // its IPO ended yesterday
    }

    [Fact]
    public void DetailsShowOnlyTheBidsRevisionsNewestFirstOneBidAtATime()
    {
        var client = new Browser("C1");
        Assert.DoesNotContain("lnkDetails", client.Row("1001")[0]);
        // Revisions appear as application/revision, newest revision first.
        client.Click(client.Row("1003")[0], "lnkDetails");
        Assert.Equal(new[] { "1003/3", "1003/2", "1003/1" }, client.Revisions);
        client.Click(client.Row("1002")[0], "lnkDetails");
        Assert.Equal(new[] { "1002/2", "1002/1" }, client.Revisions);
        // Clicking the open bid's link again closes its grid; opening 1002 had already replaced
        // 1003's grid.
        client.Click(client.Row("1002")[0], "lnkDetails");
        Assert.Empty(client.Revisions);
    }

    [Fact]
    public void ViewAndModifyOpenTheBidTransactionPage()
    {
        var client = new Browser("C1");
        client.Click(client.Row("1002")[4], "lnkView");
        // Location is read here because Browser does not follow redirects; the view link sends
        // BidMode 3 and the modify link BidMode 2.
        Assert.EndsWith("/IPO/frmBidTransactionNew.aspx?IPOCode=ALPHA&ApplicationNo=1002&BidMode=3", client.Response.Headers.Location.ToString());
        client.Open();
        client.Click(client.Row("1001")[2], "lnkModify");
        Assert.EndsWith("/IPO/frmBidTransactionNew.aspx?IPOCode=ALPHA&ApplicationNo=1001&BidMode=2", client.Response.Headers.Location.ToString());
    }

    [Fact]
    public void CancelMarksTheCheckedBidsCancelledByTheClientOrTheAdmin()
    {
        var client = new Browser("C2");
        // The cancel boxes are found by their generated names and checked by posting "on".
        client.Post((Attr(client.Row("1007")[1], "name"), "on"), (Attr(client.Row("1008")[1], "name"), "on"), ("btnCancel", "Cancel"));
        foreach (string applicationNo in new[] { "1007", "1008" })
        {
            Assert.Equal("User Cancelled", Text(client.Row(applicationNo)[13]));
            Assert.Equal((false, false), Enabled(client.Row(applicationNo)));
        }
        // The unchecked bid 1009 keeps its Rejected status.
        Assert.Equal("Rejected", Text(client.Row("1009")[13]));

        var admin = new Browser("ADMIN");
        admin.Post((From, Day(-2)), (To, Day(-2)), Submit);
        admin.Post((Attr(admin.Row("1019")[1], "name"), "on"), (Attr(admin.Row("1020")[1], "name"), "on"), ("btnCancel", "Cancel"));
        // Only 1019 and 1020 fall two days back, so after the cancel every listed row must read
        // Admin Cancelled.
        Assert.Equal(new[] { "Admin Cancelled", "Admin Cancelled" }, admin.Rows.Select(row => Text(row[13])));
    }

    [Fact]
    public void PagerListsTheNextBidsWithTheSameFilters()
    {
        var admin = new Browser("ADMIN");
        admin.Post(("ddlExch", "1"), Submit);
        // The pager postback sends Page$2 as its argument, and the NSE filter carries over, so the
        // second page ends with 1002 and 1001.
        admin.Post(("__EVENTTARGET", "grdTradeHistory"), ("__EVENTARGUMENT", "Page$2"));
        Assert.Equal(new[] { "1002", "1001" }, admin.ApplicationNos);
    }

    [Fact]
    public void ChoosingOneClientEnablesTheClientSearchAndAllClientsDisablesIt()
    {
        var admin = new Browser("ADMIN");
        // All clients is chosen at first, so the client id box is rendered disabled and left out
        // of posts.
        Assert.Contains("disabled=", admin.Input(ClientId));
        admin.Post(("rblClient", "1"), (ClientId, "C1"), Submit);
        Assert.DoesNotContain("disabled=", admin.Input(ClientId));
        admin.Post(("rblClient", "0"), Submit);
        Assert.Contains("disabled=", admin.Input(ClientId));
    }

    [Fact]
    public void AnErrorInThePageIsWrittenToTheErrorLog()
    {
        // The path climbs from the test output folder to the site's log, and only text added after
        // this point is searched.
        string log = Path.Combine(AppContext.BaseDirectory, "../../../../src/App_Data/ErrorLog.txt");
        int before = File.Exists(log) ? File.ReadAllText(log).Length : 0;
        var admin = new Browser("ADMIN");
        // An impossible date raises an error inside the server validator, which logs it under its
        // own method name.
        admin.Post((From, "31/02/2026"), Submit);
        Assert.Contains("| frmTradeHistory.aspx | cvPGChequeUpdate_ServerValidate | ", File.ReadAllText(log).Substring(before));
    }
}
