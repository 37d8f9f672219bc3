// Открывает страницу как браузер: GET с ?usverr=, затем postback выбора в списке; читает строки таблицы
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

/// <summary>
/// Drives the page over HTTP: Open does the first GET, Choose posts the form back, and Table and
/// Numbers parse the HTML of the last response.
/// </summary>
sealed class Browser
{
    /// <summary>
    /// The cookie container keeps cookies the site sets, such as the session cookie, so the user
    /// stored by Open is still there on each postback.
    /// </summary>
    readonly HttpClient http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() })
    {
        BaseAddress = new Uri("http://127.0.0.1:8080/"),
        Timeout = TimeSpan.FromMinutes(2),
    };
    /// <summary>
    /// Markup of the last response; Choose replaces it and every parsing helper reads it.
    /// </summary>
    string html;

    public static async Task<Browser> Open(string user)
    {
        var browser = new Browser();
        browser.html = await Read(await browser.http.GetAsync("Default.aspx?usverr=" + Uri.EscapeDataString(user)));
        return browser;
    }

    // выбор value в списке list (DropDownList1-3) с отправкой формы, как при AutoPostBack
    public async Task Choose(string list, string value)
    {
        // Fields of a WebForms postback: __EVENTTARGET names the list that changed, and view state
        // and event validation go back unchanged from the last page.
        var form = new Dictionary<string, string>
        {
            ["__EVENTTARGET"] = list,
            ["__EVENTARGUMENT"] = "",
            ["__VIEWSTATE"] = Hidden("__VIEWSTATE"),
            ["__EVENTVALIDATION"] = Hidden("__EVENTVALIDATION"),
        };
        // All three lists are posted, the chosen one with value and the others with their current
        // selection, so filters chosen earlier stay in force.
        foreach (var name in new[] { "DropDownList1", "DropDownList2", "DropDownList3" })
            form[name] = name == list ? value : Selected(name);
        html = await Read(await http.PostAsync("Default.aspx", new FormUrlEncodedContent(form)));
    }

    // строки таблицы: первая - заголовки; null, если таблица не выведена
    public List<string[]> Table(string grid)
    {
        var table = Regex.Match(html, "<table[^>]*id=\"" + grid + "\".*?</table>", RegexOptions.Singleline);
        if (!table.Success)
            return null;
        return Regex.Matches(table.Value, "<tr>(.*?)</tr>", RegexOptions.Singleline)
            .Select(row => Regex.Matches(row.Groups[1].Value, "<t[hd][^>]*>(.*?)</t[hd]>", RegexOptions.Singleline)
                .Select(cell => WebUtility.HtmlDecode(cell.Groups[1].Value)).ToArray())
            .ToList();
    }

    // номера документов (первый столбец) показанной таблицы grid; пусто, если таблицы нет
    public int[] Numbers(string grid) => (Table(grid) ?? new List<string[]>()).Skip(1).Select(row => int.Parse(row[0])).ToArray();

    static async Task<string> Read(HttpResponseMessage response)
    {
        // A non-success status throws, so a server error fails the test instead of being parsed as
        // a page.
        response.EnsureSuccessStatusCode();
        return await response.Content.ReadAsStringAsync();
    }

    /// <summary>
    /// Expects id directly before value; if the field is missing, the failed match gives an empty
    /// string.
    /// </summary>
    string Hidden(string name) => Regex.Match(html, "id=\"" + name + "\" value=\"([^\"]*)\"").Groups[1].Value;

    // выбранный пункт списка, а без него - первый, как отправляет браузер
    string Selected(string list)
    {
        // If no such select is found, both option matches fail and the result is an empty string.
        var select = Regex.Match(html, "<select name=\"" + list + "\".*?</select>", RegexOptions.Singleline).Value;
        var option = Regex.Match(select, "<option selected=\"selected\" value=\"([^\"]*)\"");
        return WebUtility.HtmlDecode((option.Success ? option : Regex.Match(select, "<option value=\"([^\"]*)\"")).Groups[1].Value);
    }
}
