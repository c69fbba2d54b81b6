using System.Net;
using System.Text.RegularExpressions;

/// <summary>
/// Signs in through the sign-in stand-in and drives the trade history page as a browser does: GET, then
/// postbacks of the form as it stands, keeping the session cookie.
/// </summary>
public class Browser
{
    const string PagePath = "IPO/frmTradeHistory.aspx";
    static readonly Uri Site = new Uri("http://127.0.0.1:" + (Environment.GetEnvironmentVariable("PORT") ?? "8080") + "/");

    readonly HttpClient http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = false }) { BaseAddress = Site };

    public string Html { get; private set; }
    public HttpResponseMessage Response { get; private set; }

    public Browser(string userId)
    {
        Send(new HttpRequestMessage(HttpMethod.Get, "SignIn.ashx?UserId=" + userId));
        Open();
    }

    public void Open() => Send(new HttpRequestMessage(HttpMethod.Get, PagePath));

    /// <summary>
    /// Posts the form back with its hidden fields, enabled text boxes, checked boxes and selected options (a list
    /// with no options sends nothing), with the changes on top; a null value leaves a field out.
    /// </summary>
    public void Post(params (string Name, string Value)[] changes)
    {
        var form = new Dictionary<string, string>();
        foreach (Match input in Regex.Matches(Html, "<input [^>]*>"))
        {
            string tag = input.Value, type = Attr(tag, "type");
            if (tag.Contains("disabled=") || type == "submit" || (type is "checkbox" or "radio" && !tag.Contains("checked=")))
                continue;
            form[Attr(tag, "name")] = type == "checkbox" ? "on" : Attr(tag, "value");
        }
        foreach (Match select in Regex.Matches(Html, "<select name=\"([^\"]+)\".*?</select>", RegexOptions.Singleline))
        {
            Match option = Regex.Match(select.Value, "<option selected=[^>]*>");
            if (!option.Success)
                option = Regex.Match(select.Value, "<option[^>]*>");
            if (option.Success)
                form[select.Groups[1].Value] = Attr(option.Value, "value");
        }
        foreach (var (name, value) in changes)
        {
            if (value == null)
                form.Remove(name);
            else
                form[name] = value;
        }
        Send(new HttpRequestMessage(HttpMethod.Post, PagePath) { Content = new FormUrlEncodedContent(form) });
    }

    /// <summary>Clicks the link button whose id ends in link inside a grid cell.</summary>
    public void Click(string cell, string link) =>
        Post(("__EVENTTARGET", Regex.Match(cell, "__doPostBack\\(&#39;([^&]*" + link + ")&#39;").Groups[1].Value));

    /// <summary>The data rows of the trade history grid, each as its cells' HTML, without the revision grids.</summary>
    public List<string[]> Rows =>
        Regex.Matches(Regex.Replace(Html, "<table[^>]*_grdDetails_.*?</table>", "", RegexOptions.Singleline), "<tr>(?:(?!</tr>).)*lnkView.*?</tr>", RegexOptions.Singleline)
            .Select(row => Regex.Matches(row.Value, "<td[^>]*>(.*?)</td>", RegexOptions.Singleline).Select(cell => cell.Groups[1].Value).ToArray())
            .ToList();

    public string[] Row(string applicationNo) => Rows.Single(row => Text(row[3]) == applicationNo);

    public string[] ApplicationNos => Rows.Select(row => Text(row[3])).ToArray();

    /// <summary>The rows of the open revision grids, as "application number/revision number".</summary>
    public string[] Revisions =>
        Regex.Matches(Html, "_grdDetails_.*?</table>", RegexOptions.Singleline)
            .SelectMany(grid => Regex.Matches(grid.Value, "<tr>\\s*<td>(\\d+)</td><td>(\\d+)</td>").Select(row => row.Groups[2].Value + "/" + row.Groups[1].Value))
            .ToArray();

    /// <summary>A list's options as "value:text".</summary>
    public string[] Options(string name) =>
        Regex.Matches(Regex.Match(Html, "<select name=\"" + Regex.Escape(name) + "\".*?</select>", RegexOptions.Singleline).Value, "value=\"([^\"]*)\">([^<]*)<")
            .Select(option => option.Groups[1].Value + ":" + option.Groups[2].Value).ToArray();

    public string Input(string name) => Regex.Match(Html, "<input [^>]*name=\"" + Regex.Escape(name) + "\"[^>]*>").Value;

    public string Message => Regex.Match(Html, "id=\"cvPGChequeUpdateValidator\"[^>]*>(.*?)</span>").Groups[1].Value;

    /// <summary>Whether a row's Modify link and Cancel box are enabled.</summary>
    public static (bool Modify, bool Cancel) Enabled(string[] row) => (row[2].Contains("href="), !row[1].Contains("disabled="));

    public static string Text(string html) => WebUtility.HtmlDecode(Regex.Replace(html, "<[^>]*>", "")).Trim();

    public static string Attr(string tag, string name) => WebUtility.HtmlDecode(Regex.Match(tag, " " + name + "=\"([^\"]*)\"").Groups[1].Value);

    void Send(HttpRequestMessage request)
    {
        Response = http.Send(request);
        Html = Response.Content.ReadAsStringAsync().Result;
    }
}
