/*
 * Drives the site at a fixed local address as a single browser would, for the tests. One
 * HttpClient with a cookie container keeps the session cookie between requests. Every request,
 * through Send, replaces Url, Html and Response with the latest answer. Post rebuilds the form
 * from the last Html, so each call acts on the page fetched just before it. Click is a Post that
 * also names the control in __EVENTTARGET.
 */
using System.Net;
using System.Text.RegularExpressions;

public class Browser
{
    const string Site = "http://127.0.0.1:8080/";
    readonly HttpClient client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });
    public string Url = "", Html = "";
    public HttpResponseMessage Response;

    public Task Get(string page, string referer = null)
    {
        var request = new HttpRequestMessage(HttpMethod.Get, Site + page);
        if (referer != null) request.Headers.Referrer = new Uri(Site + referer);
        return Send(request);
    }

    // Posts the form back as a browser does: its hidden fields, checked radio buttons and chosen options, then the given name/value pairs.
    public Task Post(string page, params string[] fields)
    {
        var form = new Dictionary<string, string>();
        // This only matches hidden inputs whose attributes come in exactly the order type, name,
        // id, value; any other hidden field is not posted. Values are HTML-decoded because the
        // page writes them encoded, for example "&amp;" becomes "&".
        foreach (Match m in Regex.Matches(Html, "<input type=\"hidden\" name=\"([^\"]*)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
            form[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value);
        foreach (Match m in Regex.Matches(Html, "type=\"radio\" name=\"([^\"]*)\" value=\"([^\"]*)\" checked"))
            form[m.Groups[1].Value] = m.Groups[2].Value;
        foreach (Match m in Regex.Matches(Html, "<select name=\"([^\"]*)\"(.*?)</select>", RegexOptions.Singleline))
        {
            // A list with no selected option falls back to its first value, as a browser posts it.
            var option = Regex.Match(m.Groups[2].Value, "selected=\"selected\" value=\"([^\"]*)\"");
            if (!option.Success) option = Regex.Match(m.Groups[2].Value, "value=\"([^\"]*)\"");
            if (option.Success) form[m.Groups[1].Value] = WebUtility.HtmlDecode(option.Groups[1].Value);
        }
        // The fields come as name/value pairs that override scraped values. An odd count throws
        // when fields[i + 1] is read.
        for (int i = 0; i < fields.Length; i += 2)
            form[fields[i]] = fields[i + 1];
        var request = new HttpRequestMessage(HttpMethod.Post, page == null ? Url : Site + page) { Content = new FormUrlEncodedContent(form) };
        // Url starts as "", and new Uri("") throws, so a Get must come before the first Post.
        request.Headers.Referrer = new Uri(Url);
        return Send(request);
    }

    public Task Click(string control, params string[] fields)
    {
        // The control is appended last, so it overrides any __EVENTTARGET given in the fields.
        return Post(null, fields.Concat(new[] { "__EVENTTARGET", control }).ToArray());
    }

    async Task Send(HttpRequestMessage request)
    {
        // EnsureSuccessStatusCode throws on any non-success status. After redirects are followed,
        // the request's RequestUri names the final page, which the tests' EndsWith checks depend
        // on.
        Response = (await client.SendAsync(request)).EnsureSuccessStatusCode();
        Url = Response.RequestMessage.RequestUri.ToString();
        Html = await Response.Content.ReadAsStringAsync();
    }
}
