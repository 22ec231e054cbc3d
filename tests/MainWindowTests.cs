using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using Xunit;

// The start's jobs: the licence entry, and the main window's company list, About, support, system messages,
// update check and document links, each through the handler its control fires.
public class MainWindowTests
{
    [Fact]
    public void LicenceEntryAtStartRefusesAMadeUpKeyAndTheCopyStaysUnregistered()
    {
        // Declared outside the using block so its Texts can still be read after the forms are
        // disposed.
        Dialogs dialogs = new Dialogs();
        using (dialogs)
        using (AboutForm entry = new AboutForm())
        using (LicenseDialog keyEntry = new LicenseDialog(Environment.UserName) { Owner = entry })
        {
            entry.Show();
            Assert.Contains("not registered", Field<RadLabel>(entry, "messageLabel").Text);
            Field<RadTextBox>(keyEntry, "txtPassword").Text = "ABCD-1234-EFGH-5678";
            Call(keyEntry, "cmdOk_Click", null, EventArgs.Empty);

            Assert.False(entry.IsChanged);
            Assert.False(entry.IsDisposed);
        }
        Assert.Single(dialogs.Texts);
        // The made-up key does not fit the format for this user's display id.
        Assert.False(AccountStore.IsFormat("ABCD-1234-EFGH-5678", AccountStore.GetDisplayId(Environment.UserName)));
        Assert.False(AccountStore.bjw());
    }

    [Fact]
    public void MainWindowListsTheCompaniesOfTheDataFolder()
    {
        using (MainForm2 main = OpenMainWindow())
        {
            RadGridView grid = Field<RadGridView>(main, "recordsGrid");
            Assert.Equal("Main", main.Name);
            Assert.Equal(2, grid.Rows.Count);
            Assert.Equal("Acme Steel Ltd", grid.Rows[0].Cells["Name"].Value);
            Assert.Equal("Bharat Cement Works", grid.Rows[1].Cells["Name"].Value);
        }
    }

    [Fact]
    public void AboutOpensOverTheMainWindowAndThePagesItsLinksOpenAreShipped()
    {
        using (MainForm2 main = OpenMainWindow())
        {
            Call(main, "AboutButton_Click", null, EventArgs.Empty);
            Assert.Single(main.OwnedForms.OfType<AboutForm2>());
        }
        foreach (string page in new[] { "gnu-gpl-v2.0-standalone.html", "gpl-faq.html", "jxl.htm", "openssl-license.html" })
        {
            Assert.True(File.Exists(Application.StartupPath + "/About/" + page), page);
        }
    }

    [Fact]
    public void SupportShowsWhatSupportAsksAboutThisCopy()
    {
        using (MainForm2 main = OpenMainWindow())
        {
            Call(main, "SupportButton_Click", null, EventArgs.Empty);
            using (SupportForm support = Application.OpenForms.OfType<SupportForm>().Single())
            {
                string details = Field<RadTextBox>(support, "detailsTextBox").Text;
                Assert.Contains("Registered: no", details);
                Assert.Contains("Company database: " + AppSettingsStore.GetLogFolder(), details);
            }
        }
    }

    [Fact]
    public void SystemMessagesShowTheirTextAndAMissingCompanionToolGivesAnError()
    {
        Dialogs dialogs = new Dialogs();
        using (dialogs)
        using (MainForm2 main = OpenMainWindow())
        {
            Call(main, "InfoButton_Click", null, EventArgs.Empty);
            InfoDialog info = main.OwnedForms.OfType<InfoDialog>().Single();
            Assert.Contains("geen nieuwe systeemberichten", Field<RadPanel>(info, "rpInfo").Text);

            Field<RadButton>(info, "btnEditData").PerformClick();
            Assert.True(info.IsDisposed);
        }
        Assert.Single(dialogs.Texts);
    }

    [Fact]
    public void UpdateCheckWithoutTheUpdaterBesideTheProgramGivesAnError()
    {
        Dialogs dialogs = new Dialogs();
        using (dialogs)
        using (MainForm2 main = OpenMainWindow())
        {
            // This precondition sends the handler down its error path, which is the one dialog
            // counted below.
            Assert.False(File.Exists(Application.StartupPath + "/AlsaVelUpdate.exe"));
            Call(main, "HelpButton_Click", null, EventArgs.Empty);
        }
        Assert.Single(dialogs.Texts);
    }

    [Fact]
    public void EveryDocumentLinkFindsItsShippedDocumentAndTheLinkPanelsToggle()
    {
        Dialogs dialogs = new Dialogs();
        using (dialogs)
        using (MainForm2 main = OpenMainWindow())
        {
            Call(main, "StartupFileButton_Click", null, EventArgs.Empty);
            for (int link = 1; link <= 12; link++)
            {
                // A null sender and null args: these handlers must not read them.
                Call(main, "StartupFileLink" + link + "_LinkClicked", null, null);
            }
            Call(main, "DocumentLink_Click", Field<LinkLabel>(main, "linkLabel20"), EventArgs.Empty);

            Panel links = Field<FlowLayoutPanel>(main, "extraLinksPanel");
            // Compared with the starting state, so the test holds whether the panel starts shown
            // or hidden.
            bool shown = links.Visible;
            Call(main, "ToggleExtraLinksButton_Click", null, EventArgs.Empty);
            Assert.NotEqual(shown, links.Visible);
        }
        // Mono hands no document to a desktop opener here: each found document ends in its refusal, none is missing.
        Assert.Equal(13, dialogs.Texts.Count);
        Assert.All(dialogs.Texts, text => Assert.DoesNotContain("Cannot find", text));
        // StartupFileButton_Click adds no dialog, so Texts[4] comes from StartupFileLink5.
        Assert.EndsWith(Application.StartupPath + "/Help/Cost Audit Report Guide.pdf", dialogs.Texts[4]);
    }

    // Two companies made in a fresh data folder, and the main window shown on it.
    private static MainForm2 OpenMainWindow()
    {
        TestCompany.Create("Acme Steel Ltd", "L27100MH1990PLC012345");
        AddCompanyRow("L27100MH1990PLC012345", "Acme Steel Ltd");
        string file;
        // On failure, the out value becomes the assertion message.
        Assert.True(SqlEscaper.TryCreateIdentifier("Bharat Cement Works", "U26940GJ2001PTC039876", out file), file);
        AddCompanyRow("U26940GJ2001PTC039876", "Bharat Cement Works");
        MainForm2 main = new MainForm2();
        main.Show();
        return main;
    }

    private static void AddCompanyRow(string code, string name)
    {
        // One inserted row makes ExecuteCommand return 1. The code serves as both CompanyId and
        // Code.
        Assert.Equal(1, ProviderFactory.CreateProvider().ExecuteCommand("INSERT INTO Company (CompanyId, Name, Code) VALUES ('" + code + "', '" + name + "', '" + code + "')"));
    }

    private static void Call(object target, string handler, object sender, EventArgs e)
    {
        // Only non-public instance handlers are found; a public one would make GetMethod return
        // null.
        target.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, new[] { sender, e });
    }

    private static T Field<T>(object target, string name)
    {
        return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
    }
}
