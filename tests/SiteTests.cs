/*
 * Runs end-to-end tests of the running site through Browser. xUnit makes a new SiteTests instance
 * for each test, so each test starts without cookies or a session. SignIn and Register start from
 * the sign-in page. Register walks the registration form postback by postback, checking the
 * dependent lists on the way. The tests cover the sign-in page links, pages reached without a
 * session, sign-in, forgot password, and opening a ticket and downloading it as a PDF.
 */
using System.Diagnostics;
using Xunit;

public class SiteTests
{
    readonly Browser browser = new Browser();

    async Task SignIn(string user, string password)
    {
        await browser.Get("mainrunpage.aspx");
        // An image button's click is posted as its .x and .y coordinates; the values don't matter,
        // but the pair must be there.
        await browser.Post(null, "ctl00$TextBox1", user, "ctl00$TextBox2", password, "ctl00$ImageButton1.x", "1", "ctl00$ImageButton1.y", "1");
    }

    async Task Register(string user, string password)
    {
        await browser.Get("mainrunpage.aspx");
        // The link's postback targets registration.aspx, so Post is given that page, whereas Click
        // would post back to the current Url.
        await browser.Post("registration.aspx", "__EVENTTARGET", "ctl00$LinkButton2");
        // After country value 2 is chosen, the state list must not hold Gujarat. Choosing
        // ---Select--- and then 2 again checks that the list is rebuilt after a reset.
        await browser.Click("ctl00$dl_country", "ctl00$dl_country", "2");
        Assert.DoesNotContain("Gujarat", browser.Html);
        await browser.Click("ctl00$dl_country", "ctl00$dl_country", "---Select---");
        await browser.Click("ctl00$dl_country", "ctl00$dl_country", "2");
        // Choosing state 3 must list Kathmandu but not Pokhara, which shows the cities follow the
        // state and not only the country.
        await browser.Click("ctl00$DropDownList1", "ctl00$DropDownList1", "3");
        Assert.Contains("Kathmandu", browser.Html);
        Assert.DoesNotContain("Pokhara", browser.Html);
        // The own-question box appears only after this choice, so its name must be in the page
        // before the final post fills it.
        await browser.Click("ctl00$dl_sq", "ctl00$dl_sq", "Write your own question");
        Assert.Contains("ctl00$TxtOwnQuestion", browser.Html);
        // Changing the user name box posts back to check availability, and a free name shows the
        // Available image.
        await browser.Click("ctl00$txt_use", "ctl00$txt_use", user);
        Assert.Contains("alt=\"Available\"", browser.Html);
        // The own question and answer set here are the ones
        // ForgotPasswordGivesPasswordForRightAnswer expects to see and send.
        await browser.Post(null, "ctl00$txt_fname", "Asha", "ctl00$txt_mname", "K", "ctl00$txt_lname", "Rai", "ctl00$txt_dob", "1990-05-01",
            "ctl00$gender", "RadioButton2", "ctl00$txt_mobile", "9800000000", "ctl00$DropDownList2", "6", "ctl00$txt_emailid", "asha@example.com",
            "ctl00$TxtOwnQuestion", "First train I took?", "ctl00$txt_ans", "Rajdhani", "ctl00$txt_use", user, "ctl00$txt_password", password,
            "ctl00$txt_con_pass", password, "ctl00$ImageButton1.x", "1", "ctl00$ImageButton1.y", "1");
        Assert.EndsWith("/master1.aspx", browser.Url);
    }

    [Fact]
    public async Task SignInPageLinksOpenAboutUsAndContactUs()
    {
        await browser.Get("mainrunpage.aspx");
        await browser.Click("ctl00$LinkButton3");
        Assert.EndsWith("/aboutus.aspx", browser.Url);
        await browser.Get("mainrunpage.aspx");
        await browser.Click("ctl00$LinkButton4");
        Assert.EndsWith("/contactus.aspx", browser.Url);
    }

    [Fact]
    public async Task UserHomeWithoutSessionOrReferrerSendsAway()
    {
        // With no session, a request carrying a referrer goes to Session_Expire_Form, while the
        // same page without a referrer goes straight back to sign-in.
        await browser.Get("hompage_run_master.aspx", "mainrunpage.aspx");
        Assert.EndsWith("/Session_Expire_Form.aspx", browser.Url);
        await browser.Post(null, "ctl00$Button1", "Sign in");
        Assert.EndsWith("/mainrunpage.aspx", browser.Url);
        await browser.Get("hompage_run_master.aspx");
        Assert.EndsWith("/mainrunpage.aspx", browser.Url);
    }

    [Fact]
    public async Task AdministratorSignsIn()
    {
        await browser.Get("homepage.aspx", "mainrunpage.aspx");
        Assert.EndsWith("/Session_Expire_Form.aspx", browser.Url);
        await SignIn("RALLEVIA", "<admin-password>");
        Assert.EndsWith("/homepage.aspx", browser.Url);
        Assert.Contains(">RALLEVIA</span>", browser.Html);
    }

    [Fact]
    public async Task SignInRefusesWrongAndEmptyNames()
    {
        await SignIn("nobody", "wrong");
        Assert.Contains("Invalid Username & Password", browser.Html);
        // Empty fields give their own message, separate from the one for a wrong name or password.
        await SignIn("", "");
        Assert.Contains("Please enter Your userName and Password", browser.Html);
    }

    [Fact]
    public async Task NewUserRegistersSignsInAndLogsOutThenNameIsTaken()
    {
        // Each test registers a different name, because once a name is taken, registering it again
        // fails the availability check, as the end of this test shows.
        await Register("asha01", "secret1");
        await SignIn("asha01", "secret1");
        Assert.EndsWith("/hompage_run_master.aspx", browser.Url);
        Assert.Contains(">asha01</span>", browser.Html);
        // After logging out the session is gone, so the home page sends away again.
        await browser.Click("ctl00$LinkButton8");
        Assert.EndsWith("/mainrunpage.aspx", browser.Url);
        await browser.Get("hompage_run_master.aspx", "mainrunpage.aspx");
        Assert.EndsWith("/Session_Expire_Form.aspx", browser.Url);
        await browser.Get("registration.aspx");
        await browser.Click("ctl00$txt_use", "ctl00$txt_use", "asha01");
        Assert.Contains("User Name Is Allready Exist :- asha01", browser.Html);
    }

    [Fact]
    public async Task ForgotPasswordGivesPasswordForRightAnswer()
    {
        await Register("meena03", "secret3");
        await browser.Get("mainrunpage.aspx");
        await browser.Post("forgot_pass.aspx", "__EVENTTARGET", "ctl00$LinkButton1");
        // Next looks up the name and shows the question saved at registration; the answer step
        // posts the name again with it.
        await browser.Post(null, "ctl00$TextBox1", "meena03", "ctl00$Button1", "Next");
        Assert.Contains("First train I took?", browser.Html);
        await browser.Post(null, "ctl00$TextBox1", "meena03", "ctl00$TextBox2", "Rajdhani", "ctl00$Button2", "Submit");
        // The two spaces are part of the page's text and must match exactly.
        Assert.Contains("Your password is :  secret3", browser.Html);
        await browser.Post(null, "ctl00$Button3", "Login");
        Assert.EndsWith("/mainrunpage.aspx", browser.Url);
    }

    [Fact]
    public async Task ForgotPasswordRefusesWrongAnswer()
    {
        await Register("kiran04", "secret4");
        await browser.Get("forgot_pass.aspx");
        await browser.Post(null, "ctl00$TextBox1", "kiran04", "ctl00$Button1", "Next");
        await browser.Post(null, "ctl00$TextBox1", "kiran04", "ctl00$TextBox2", "Shatabdi", "ctl00$Button2", "Submit");
        Assert.Contains("Your answer is wrong", browser.Html);
        Assert.DoesNotContain("Your password is", browser.Html);
    }

    [Fact]
    public async Task ForgotPasswordRefusesUnknownAndEmptyNames()
    {
        await browser.Get("forgot_pass.aspx");
        await browser.Post(null, "ctl00$TextBox1", "ghost", "ctl00$Button1", "Next");
        Assert.Contains("The userName you have provided does not exist", browser.Html);
        await browser.Post(null, "ctl00$TextBox1", "", "ctl00$Button1", "Next");
        // The expected text includes a trailing space, so it must match the page's wording
        // exactly.
        Assert.Contains("Please Enter Your userName ", browser.Html);
    }

    [Fact]
    public async Task TicketOpensByPnrAndDownloadsAsPdf()
    {
        await Register("dev05", "secret5");
        await SignIn("dev05", "secret5");
        // The ticket is found by PNR 4521367890. This test doesn't create it, so it must already
        // be in the database with the expected passenger.
        await browser.Post(null, "ctl00$TextBox1", "4521367890", "ctl00$Button1", "Show ticket");
        Assert.EndsWith("/ticket1.aspx", browser.Url);
        Assert.Contains("Ravi Patel", browser.Html);
        // The download button answers with the PDF itself, not a page, so the checks read the
        // response headers and bytes.
        await browser.Post(null, "ImageButton1.x", "1", "ImageButton1.y", "1");
        Assert.Equal("application/pdf", browser.Response.Content.Headers.ContentType.MediaType);
        var pdf = await browser.Response.Content.ReadAsByteArrayAsync();
        Assert.Equal("%PDF", System.Text.Encoding.ASCII.GetString(pdf, 0, 4));
        var file = Path.GetTempFileName();
        File.WriteAllBytes(file, pdf);
        // This needs pdftotext installed; the "-" makes it write the text to standard output.
        // Checking the text proves the PDF holds the ticket, not just a valid header.
        var text = Process.Start(new ProcessStartInfo("pdftotext", file + " -") { RedirectStandardOutput = true }).StandardOutput.ReadToEnd();
        Assert.Contains("4521367890", text);
        Assert.Contains("Ravi Patel", text);
    }

    [Fact]
    public async Task TicketWithoutSessionTimesOut()
    {
        // Without a session the ticket page goes to Timeout.aspx, not to Session_Expire_Form as
        // the home pages do.
        await browser.Get("ticket1.aspx");
        Assert.EndsWith("/Timeout.aspx", browser.Url);
    }
}
