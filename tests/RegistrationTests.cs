/*
 * Drives the program's licensing and registration forms against a LicenseServer started on the
 * configured RegistrationHost, and checks that refused steps leave the copy unregistered, with
 * bjw() still false. Settings are loaded and the server started before each test, and Dispose
 * stops the server and resets IsDebug and SearchText, so tests see no state from earlier ones. The
 * tests show forms, click buttons reached through private fields, and let PumpUntil run the
 * message loop while requests and message boxes finish; Dialogs supplies the box texts they
 * compare. The last test runs the maintenance tools' startup tasks over the database.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Xunit;

// Activation, name registration, registration status and declaration against the stand-in of the vendor's server,
// which each test starts on the configured address; and the maintenance tools.
public class RegistrationTests : IDisposable
{
    private readonly LicenseServer server = new LicenseServer(ConfigurationManager.AppSettings["RegistrationHost"]);

    /// <summary>
    /// xUnit builds a new instance of the class for each test, so the server is started here and
    /// stopped in Dispose around every test, with settings loaded first.
    /// </summary>
    public RegistrationTests()
    {
        // The browser engine stand-in beside the program: Mono's WebBrowser has none of its own.
        Environment.SetEnvironmentVariable("MONO_BROWSER_ENGINE", "webkit");
        AppSettingsStore.LoadSettings();
        server.Start();
    }

    public void Dispose()
    {
        server.Stop();
        // Puts back the two settings the tests change or check, so the next test in the same
        // process starts from their defaults.
        AppSettingsStore.IsDebug = false;
        AppSettingsStore.SearchText = string.Empty;
    }

    /// <summary>
    /// Unlike Handlers.Field, only non-public members are searched; a wrong name gives a null
    /// FieldInfo and then a NullReferenceException.
    /// </summary>
    private static T Field<T>(object owner, string name)
    {
        return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
    }

    /// <summary>
    /// Passes a null sender and EventArgs.Empty; an exception thrown in the handler comes out
    /// wrapped in TargetInvocationException, whereas Handlers.Run rethrows the inner exception.
    /// </summary>
    private static void Call(object owner, string name)
    {
        owner.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, new object[] { null, EventArgs.Empty });
    }

    /// <summary>
    /// Runs the WinForms message loop so this thread's events, timers and completion callbacks get
    /// handled, until done() is true or the seconds run out (15 by default); a timeout is not an
    /// error, and the assertions that follow report it.
    /// </summary>
    private static void PumpUntil(Func<bool> done, double seconds = 15)
    {
        DateTime end = DateTime.Now.AddSeconds(seconds);
        while (!done() && DateTime.Now < end)
        {
            Application.DoEvents();
            System.Threading.Thread.Sleep(20);
        }
    }

    // An unregistered copy passes the licence entry waiting for its activation, under the serial of this installation.
    private static void ContinueUnregistered()
    {
        using (AboutForm about = new AboutForm())
        {
            about.Show();
            about.Close();
        }
        Assert.False(AccountStore.bjw());
        Assert.True(AppSettingsStore.IsDebug);
    }

    [Fact]
    public void OnlineActivationIsRefusedAndTheCopyStaysUnlicensed()
    {
        ContinueUnregistered();
        using (ActivationForm form = new ActivationForm())
        using (Dialogs dialogs = new Dialogs(DialogResult.Yes))
        {
            form.Show();
            Field<Telerik.WinControls.UI.RadButton>(form, "activateButton").PerformClick();
            // Two boxes appear in turn, and their texts are compared by StringTable id, in that
            // order.
            PumpUntil(() => dialogs.Texts.Count >= 2);
            Assert.Equal(new[] { StringTable.Get(2103443653), StringTable.Get(2103443980) }, dialogs.Texts.ToArray());
        }
        Assert.False(AccountStore.bjw());
        Assert.True(AppSettingsStore.IsDebug);
        Assert.NotEqual(string.Empty, AppSettingsStore.SearchText);
    }

    [Fact]
    public void LocationNameRegistrationIsRefusedAndNoNameIsRecorded()
    {
        ContinueUnregistered();
        using (NameRegistrationForm form = new NameRegistrationForm())
        using (Dialogs dialogs = new Dialogs())
        {
            form.Show();
            Field<Telerik.WinControls.UI.RadTextBox>(form, "nameTextBox").Text = "Plant7";
            Field<Telerik.WinControls.UI.RadButton>(form, "addLinkButton").PerformClick();
            PumpUntil(() => dialogs.Texts.Count >= 1);
            Assert.Equal(new[] { "The Official Link is not ready" }, dialogs.Texts.ToArray());
        }
        Assert.DoesNotContain(AccountStore.AllElementsTableAscDESC.Rows.Cast<System.Data.DataRow>(), row => (string)row["Docment Competent"] == "Plant7");
        Assert.False(AccountStore.bjw());
    }

    [Fact]
    public void RegistrationStatusIsRefusedAndChangesNothing()
    {
        TestCompany.Create("Deccan Cement", "L26942MH1995PLC091234");
        ContinueUnregistered();
        bool autoLogin = AppSettingsStore.GetAutoLogin();
        AppSettingsStore.StartupState state = AppSettingsStore.GetStartupState();
        using (MainForm2 form = new MainForm2())
        {
            // This is the request the form has in flight. Waiting for IsBusy to drop and then
            // pumping for half a second more lets its completion handling run before the checks.
            System.Net.WebClient client = Field<System.Net.WebClient>(form, "registrationClient");
            PumpUntil(() => !client.IsBusy);
            PumpUntil(() => false, 0.5);
            Assert.Equal(0, form.importedTable.Rows.Count);
        }
        // Auto-login and startup state were read before the form opened, and both must come back
        // unchanged.
        Assert.Equal(autoLogin, AppSettingsStore.GetAutoLogin());
        Assert.Equal(state, AppSettingsStore.GetStartupState());
        Assert.False(AccountStore.bjw());
    }

    [Fact]
    public void DeclarationIsSubmittedThoughRefusedAndPrintedForTheFiling()
    {
        XmlDocument details = new XmlDocument();
        details.LoadXml("<Company><CompanyName>Konkan Paper Ltd</CompanyName><ContactPerson>R. Desai</ContactPerson><Address1>4 Station Road</Address1>"
            + "<City>Ratnagiri</City><State>Maharashtra</State><PinCode>415612</PinCode><Phone>02352 221100</Phone><CIN>U21012MH2004PLC145678</CIN></Company>");
        // One second back, so a PDF written within the same second still passes the LastWriteTime
        // filter.
        DateTime start = DateTime.Now.AddSeconds(-1);
        using (RegistrationReportForm report = new RegistrationReportForm(Environment.UserName, string.Empty, "Konkan Paper Ltd", "Cost audit 2018/2019 - KP (fact sheet)", details))
        using (RegistrationDetailsForm form = new RegistrationDetailsForm(details, report))
        using (Dialogs dialogs = new Dialogs())
        {
            report.Show();
            Call(form, "BtnOk_Click");
            // The printed file is opened three seconds later, as the program does.
            PumpUntil(() => false, 3.5);
            Assert.DoesNotContain(dialogs.Texts, t => t.Contains("registration text"));
        }
        // Single fails when no matching file, or more than one, was written since start.
        FileInfo pdf = new DirectoryInfo(Path.GetTempPath()).GetFiles("DeclarationRequest*.pdf").Where(f => f.LastWriteTime >= start).Single();
        // Reading as ASCII is enough because the checked strings are PDF text operators: (text) Tj
        // shows a string, and parentheses inside it are escaped with a backslash.
        string text = Encoding.ASCII.GetString(File.ReadAllBytes(pdf.FullName));
        pdf.Delete();
        Assert.Contains("(Konkan Paper Ltd) Tj", text);
        Assert.Contains("(Cost audit 2018/2019 - KP \\(fact sheet\\)) Tj", text);
        Assert.Contains("(U21012MH2004PLC145678) Tj", text);
        Assert.Contains("(Standalone) Tj", text);
        Assert.False(AccountStore.bjw());
    }

    [Fact]
    public void StartupTasksOfTheMaintenanceToolsRemoveFactsOfNoFiling()
    {
        StartupTasks.CreateDatabaseFiles();
        using (MainForm form = new MainForm())
        {
            IDatabase database = ProviderFactory.CreateProvider();
            Assert.Equal(1, database.ExecuteCommand("INSERT INTO Fact (FactId, ReportId, PeriodId, Code) VALUES ('F1', 'NO-FILING', '20182019', 'in-ca:Revenue')"));
            Field<Telerik.WinControls.UI.RadButton>(form, "runStartupButton").PerformClick();
            // COUNT(*) comes back boxed as a long, so the expected value is 0L; a boxed int 0
            // would not equal it.
            Assert.Equal(0L, database.QueryScalar("SELECT COUNT(*) FROM Fact WHERE ReportId = 'NO-FILING'"));
        }
    }
}
