/// <summary>
/// Builds the title and HTML-like text of license and trial notices, choosing the wording from a
/// page value and license state objects. Create is the entry point; for design-time trial cases it
/// calls CreateTrialMessage, and some notices embed that message's one-sentence ShortText inside a
/// longer text. Three static properties supply shared fragments: a link to a tool file found on
/// disk, a purchase link, and a description of the running application read from the entry
/// assembly's attributes. Most text is wrapped in a big step='1' element. When no case matches, the
/// returned instance keeps null Title and Text.
/// </summary>
internal class LicenseMessage {
    private string title;
    private string text;
    /// <summary>
    /// Condensed variant of Text. Only CreateTrialMessage sets it, so a message built directly by
    /// Create keeps it null unless Create returns a CreateTrialMessage result (the big trial case).
    /// </summary>
    private string shortText;
    public LicenseMessage() {
    }
    public string Title {
        get { return this.title; }
        set { this.title = value; }
    }
    public string Text {
        get { return this.text; }
        set { this.text = value; }
    }
    public string ShortText {
        get { return this.shortText; }
        set { this.shortText = value; }
    }
    /// <summary>
    /// Returns the value Qdscg.a gives for the internal product name and the key "RegPathV2", but
    /// only when it is non-empty and names a file that exists at the moment of the call. Otherwise
    /// it returns null, and both link properties fall back to text that needs no file.
    /// </summary>
    private static string GetRegistrationToolPath() {
        string text = Qdscg.a(Ralrinia.DevSuite.Components.QConstants.DevSuiteProductInfo.ProductNameInternal, "RegPathV2");
        if (text != null && text.Length > 0 && System.IO.File.Exists(text)) {
            return text;
        }
        return null;
    }
    /// <summary>
    /// Recomputed on every read, so the file check runs again each time. With an existing tool file
    /// this yields the same anchor as RegistrationToolLink; without one it yields a fixed website
    /// anchor.
    /// </summary>
    private static string PurchaseLink {
        get {
            string text = LicenseMessage.GetRegistrationToolPath();
            string result;
            if (text == null) {
                result = "<a href='http://www.componentvendor.example'>www.componentvendor.example</a>";
            } else {
                result = "<a href='" + text + "'>The Ralrinia.DevSuite Registration Tool</a>";
            }
            return result;
        }
    }
    /// <summary>
    /// Differs from PurchaseLink only when no tool file is found: it then returns the tool's name
    /// in bold with no link, so the reader still knows what to open.
    /// </summary>
    private static string RegistrationToolLink {
        get {
            string text = LicenseMessage.GetRegistrationToolPath();
            string result;
            if (text == null) {
                result = "<b>The Ralrinia.DevSuite Registration Tool</b>";
            } else {
                result = "<a href='" + text + "'>The Ralrinia.DevSuite Registration Tool</a>";
            }
            return result;
        }
    }
    /// <summary>
    /// Produces a bold application name, plus ", created by" and the bold company when one is set.
    /// For example, an empty title, product "Foo" and company "Bar" give "&lt;b&gt;Foo&lt;/b&gt;,
    /// created by &lt;b&gt;Bar&lt;/b&gt;".
    /// </summary>
    private static string ApplicationDescription {
        get {
            System.Reflection.Assembly entryAssembly = System.Reflection.Assembly.GetEntryAssembly();
            string result;
            // GetEntryAssembly can return null, for instance when managed code is entered from
            // unmanaged code, so the process name is used instead and no company part is added.
            if (entryAssembly == null) {
                System.Diagnostics.Process currentProcess = System.Diagnostics.Process.GetCurrentProcess();
                if (currentProcess == null) {
                    result = "(Unknown)";
                } else {
                    result = "<b>" + currentProcess.ProcessName + "</b>";
                }
            } else {
                string text = null;
                string text2 = null;
                // Name lookup order is title, then product, then the assembly's simple name. Each
                // later step runs only if the previous one left the text null or empty; only the
                // first attribute found is read.
                object[] customAttributes = entryAssembly.GetCustomAttributes(typeof(System.Reflection.AssemblyTitleAttribute), true);
                if (customAttributes != null && customAttributes.Length > 0) {
                    text = ((System.Reflection.AssemblyTitleAttribute)customAttributes[0]).Title;
                }
                if (text == null || text.Length == 0) {
                    customAttributes = entryAssembly.GetCustomAttributes(typeof(System.Reflection.AssemblyProductAttribute), true);
                    if (customAttributes != null && customAttributes.Length > 0) {
                        text = ((System.Reflection.AssemblyProductAttribute)customAttributes[0]).Product;
                    }
                }
                if (text == null || text.Length == 0) {
                    text = entryAssembly.GetName().Name;
                }
                // The company is read independently of the name lookup; an empty or missing
                // company leaves only the bold name.
                customAttributes = entryAssembly.GetCustomAttributes(typeof(System.Reflection.AssemblyCompanyAttribute), true);
                if (customAttributes != null && customAttributes.Length > 0) {
                    text2 = ((System.Reflection.AssemblyCompanyAttribute)customAttributes[0]).Company;
                }
                string text3 = "<b>" + text + "</b>";
                if (text2 != null && text2.Length > 0) {
                    text3 = text3 + ", created by <b>" + text2 + "</b>";
                }
                result = text3;
            }
            return result;
        }
    }
    /// <summary>
    /// Picks one of four texts by comparing trialInfo.c() with Qdsa4 members. Each case sets Title,
    /// Text and a one-sentence ShortText. If c() matches none of them, an empty message is
    /// returned. trialInfo must not be null, because c() is called on it at once. The big flag
    /// wraps both Text and ShortText; callers that embed ShortText in their own wrapped text pass
    /// false to avoid nesting the wrapper.
    /// </summary>
    private static LicenseMessage CreateTrialMessage(Qdsak trialInfo, bool big) {
        LicenseMessage message = new LicenseMessage();
        Qdsak info = trialInfo;
        if (info.c() == Qdsa4.d) {
            // The {0:D} slot formats info.f().e() with the invariant culture, so the date wording
            // does not follow the user's regional settings.
            string text = string.Format(System.Globalization.CultureInfo.InvariantCulture, "You are building an application with Ralrinia.DevSuite.Components in its <b>trial period</b>.<br/>This trial period <b>expires</b> on <b>{0:D}</b>.<br/><br/>If you want to purchase one or more Ralrinia.DevSuite.Components licenses, you can do that via {1}.", new object[]
            {
                info.f().e(),
                LicenseMessage.PurchaseLink
            });
            string text2 = string.Format(System.Globalization.CultureInfo.InvariantCulture, "You have a <b>valid trial period</b> that <b>expires</b> on <b>{0:D}</b>.", new object[]
            {
                info.f().e()
            });
            message.Title = "Ralrinia.DevSuite.Components trial period";
            message.Text = big ? string.Format("<big step='1'>{0}</big>", text) : text;
            message.ShortText = big ? string.Format("<big step='1'>{0}</big>", text2) : text2;
        } else if (info.c() == Qdsa4.c) {
            // In this and the next two cases, the wait time shown comes from trialInfo.g(), passed
            // as the last format argument. The number is displayed here and not enforced.
            string text = string.Format(System.Globalization.CultureInfo.InvariantCulture, "Your Ralrinia.DevSuite.Components <b>trial period has expired</b> on <b>{0:D}</b>.<br/><br/>If you want to purchase one or more Ralrinia.DevSuite.Components licenses, you can do that via {1}.<br/><br/>If you want to extend your trial period, that is possible. Re-install the Ralrinia.DevSuite setup and your trial period will be extended with <b>{2} days</b>.<br/><br/>Because your trial is expired, you will have to wait {3} seconds.", new object[]
            {
                info.f().e(),
                LicenseMessage.PurchaseLink,
                2,
                trialInfo.g()
            });
            string text2 = string.Format(System.Globalization.CultureInfo.InvariantCulture, "Your Ralrinia.DevSuite.Components <b>trial period</b> has <b>expired</b> on <b>{0:D}</b>. Therefore you will have to wait {1} seconds. Re-install Ralrinia.DevSuite to extend the trial period.", new object[]
            {
                info.f().e(),
                trialInfo.g()
            });
            message.Title = "Ralrinia.DevSuite.Components trial period expired";
            message.Text = big ? string.Format("<big step='1'>{0}</big>", text) : text;
            message.ShortText = big ? string.Format("<big step='1'>{0}</big>", text2) : text2;
        } else if (info.c() == Qdsa4.b) {
            string text = string.Format(System.Globalization.CultureInfo.InvariantCulture, "Ralrinia.DevSuite.Components is installed in <b>the future</b>.<br/><br/>The current date lies before the installation date of Ralrinia.DevSuite.Components. To resolve this problem re-install the Ralrinia.DevSuite setup.<br/><br/> Because your trial information is not valid, you will have to wait {0} seconds.", new object[]
            {
                trialInfo.g()
            });
            string text2 = string.Format(System.Globalization.CultureInfo.InvariantCulture, "Ralrinia.DevSuite.Components is installed in <b>the future</b> and needs to be re-installed. Because the trial information is not valid, you will have to wait {0} seconds.", new object[]
            {
                trialInfo.g()
            });
            message.Title = "Ralrinia.DevSuite.Components installed in the future";
            message.Text = big ? string.Format("<big step='1'>{0}</big>", text) : text;
            message.ShortText = big ? string.Format("<big step='1'>{0}</big>", text2) : text2;
        } else if (info.c() == Qdsa4.a) {
            string text = string.Format(System.Globalization.CultureInfo.InvariantCulture, "Ralrinia.DevSuite.Components is <b>not installed</b> correctly.<br/><br/>To build applications with Ralrinia.DevSuite, the Ralrinia.DevSuite setup should be executed. If you have installed Ralrinia.DevSuite, reinstall it. If you don't have installed Ralrinia.DevSuite, please download the setup from <a href='http://www.componentvendor.example'>www.componentvendor.example</a> and install it.<br/><br/>Because Ralrinia.DevSuite is not installed correctly, you will have to wait {0} seconds.", new object[]
            {
                trialInfo.g()
            });
            string text2 = string.Format(System.Globalization.CultureInfo.InvariantCulture, "Ralrinia.DevSuite.Components is <b>not installed</b> correctly and needs to be re-installed. Because the trial information is not valid, you will have to wait {0} seconds.", new object[]
            {
                trialInfo.g()
            });
            message.Title = "Ralrinia.DevSuite.Components not installed";
            message.Text = big ? string.Format("<big step='1'>{0}</big>", text) : text;
            message.ShortText = big ? string.Format("<big step='1'>{0}</big>", text2) : text2;
        }
        return message;
    }
    /// <summary>
    /// Builds the notice for one page. Qdsb6.a is the main page and chooses among several states.
    /// Qdsb6.b, c and d are fixed explanation pages, each ending in an INTLINK back link to
    /// Qdsb6.a. licenseInfo may be null. Then trialInfo is null too and only the
    /// runtime-license-missing branch can apply. An unmatched page, or a state none of the branches
    /// cover, returns an empty message.
    /// </summary>
    internal static LicenseMessage Create(Qdsb6 page, Qdsbk licenseInfo) {
        Qdsbk info = licenseInfo;
        // licenseInfo.d() is read only when licenseInfo is non-null; every later trialInfo use is
        // guarded by a null check or sits inside one.
        Qdsak trialInfo = (info == null) ? null : licenseInfo.d();
        LicenseMessage message = new LicenseMessage();
        if (page == Qdsb6.a) {
            string text;
            // Tested first, so when info.b() holds and info.a() equals Qdsb7.b, the reactivation
            // warning wins over every trial or runtime notice. Its text says building can
            // continue.
            if (info != null && info.b() && info.a() == Qdsb7.b) {
                string text2 = string.Format(System.Globalization.CultureInfo.InvariantCulture, "You are building an application with Ralrinia.DevSuite.Components with a <b>valid license</b>.<br/>Because of some detected hardware changes it is recommended that you <b>reactivate</b> your license.<br/><br/>You can reactivate your license via {0}.<br/><br/>Remark: This is a <b>warning</b>. You can continue to build applications with Ralrinia.DevSuite.Components.", new object[]
                {
                    LicenseMessage.RegistrationToolLink
                });
                message.Title = "Warning: Ralrinia.DevSuite reactivation recommended";
                message.Text = string.Format("<big step='1'>{0}</big>", text2);
            } else if (trialInfo != null && trialInfo.d() == System.ComponentModel.LicenseUsageMode.Designtime) {
                if (trialInfo.a() != null) {
                    // Built with big set to false so its ShortText can be placed inside the
                    // wrapped text below without a second wrapper.
                    LicenseMessage trialMessage = LicenseMessage.CreateTrialMessage(trialInfo, false);
                    // Checks run in a fixed order and only the first match is used: not g(), not
                    // k(), h(), t(), then not r(). If trialInfo.a() passes all five, message stays
                    // empty even though trialMessage was built.
                    if (!trialInfo.a().g()) {
                        string text3 = string.Format(System.Globalization.CultureInfo.InvariantCulture, "You are building an application with Ralrinia.DevSuite.Components but your license is <b>not activated</b>.<br/><br/>You can activate your license via {0}.<br/><br/>{1}", new object[]
                        {
                            LicenseMessage.RegistrationToolLink,
                            trialMessage.ShortText
                        });
                        message.Title = "Ralrinia.DevSuite.Components license not activated";
                        message.Text = string.Format("<big step='1'>{0}</big>", text3);
                    } else if (!trialInfo.a().k()) {
                        string text4 = string.Format(System.Globalization.CultureInfo.InvariantCulture, "You are building an application with Ralrinia.DevSuite.Components but because of hardware changes your license is <b>not valid</b> anymore.<br/><br/>Open {0} for more information.<br/><br/>{1}", new object[]
                        {
                            LicenseMessage.RegistrationToolLink,
                            trialMessage.ShortText
                        });
                        message.Title = "Ralrinia.DevSuite.Components license not valid";
                        message.Text = string.Format("<big step='1'>{0}</big>", text4);
                    } else if (trialInfo.a().h()) {
                        string text5 = string.Format(System.Globalization.CultureInfo.InvariantCulture, "You are building an application with Ralrinia.DevSuite.Components but your activation has been expired. Therefore you need to <b>reactivate</b> your license.<br/><br/>Open {0} to reactivate your license.<br/><br/>{1}", new object[]
                        {
                            LicenseMessage.RegistrationToolLink,
                            trialMessage.ShortText
                        });
                        message.Title = "Ralrinia.DevSuite.Components reactivation required";
                        message.Text = string.Format("<big step='1'>{0}</big>", text5);
                    } else if (trialInfo.a().t()) {
                        string text6 = string.Format(System.Globalization.CultureInfo.InvariantCulture, "You are building an application with Ralrinia.DevSuite.Components but because of a version change you need to <b>reactivate</b> your license.<br/><br/>Open {0} to reactivate your license.<br/><br/>{1}", new object[]
                        {
                            LicenseMessage.RegistrationToolLink,
                            trialMessage.ShortText
                        });
                        message.Title = "Ralrinia.DevSuite.Components reactivation required";
                        message.Text = string.Format("<big step='1'>{0}</big>", text6);
                    } else if (!trialInfo.a().r()) {
                        string text7 = string.Format(System.Globalization.CultureInfo.InvariantCulture, "You are building an application with Ralrinia.DevSuite.Components but your license needs to be <b>upgraded</b> to work with this version.<br/><br/>Open {0} for more information.<br/><br/>{1}", new object[]
                        {
                            LicenseMessage.RegistrationToolLink,
                            trialMessage.ShortText
                        });
                        message.Title = "Ralrinia.DevSuite.Components license requires upgrade";
                        message.Text = string.Format("<big step='1'>{0}</big>", text7);
                    }
                } else {
                    // Replaces the local message entirely, so this result carries a ShortText,
                    // unlike the other branches of Create.
                    message = LicenseMessage.CreateTrialMessage(trialInfo, true);
                }
            } else if (trialInfo != null && trialInfo.d() == System.ComponentModel.LicenseUsageMode.Runtime && (trialInfo.c() == Qdsa4.e || trialInfo.c() == Qdsa4.f)) {
                text = null;
                if (trialInfo.c() == Qdsa4.f) {
                    // Unlike most calls in this class, these two string.Format calls pass no
                    // culture, so the {1:D} date follows the current culture of the running
                    // application.
                    text = string.Format("This application: {0}, was built with a <b>BETA</b> version of Ralrinia.DevSuite.Components.<br/><br/>This beta is expired on <b>{1:D}</b>.<br/><br/>Visit <a href='http://www.componentvendor.example'>www.componentvendor.example</a> to download the release version.<br/><br/>The application will <b>Close</b> now.", LicenseMessage.ApplicationDescription, trialInfo.e());
                } else if (trialInfo.c() == Qdsa4.e) {
                    text = string.Format("This application: {0}, was built with a <b>BETA</b> version of Ralrinia.DevSuite.Components.<br/><br/>This beta will expire on <b>{1:D}</b>.", LicenseMessage.ApplicationDescription, trialInfo.e());
                }
                message.Title = "Ralrinia.DevSuite.Components BETA";
                message.Text = string.Format("<big step='1'>{0}</big>", text);
            } else if ((trialInfo == null || trialInfo.d() == System.ComponentModel.LicenseUsageMode.Runtime) && (info == null || !info.b())) {
                // The three links carry "INTLINK:" followed by Qdsb6.c, Qdsb6.b and Qdsb6.d. These
                // are the page values the later branches of this method handle, so each link names
                // a page Create can build.
                text = string.Format("This application: {0}, does not contain a valid Ralrinia.DevSuite.Components <b>Runtime License</b>.<br/><br/>For additional information about this message, please make a choice:<br/><br/>Click <a href='INTLINK:{1}'>here</a> if you are a software developer <b>without</b> a Ralrinia.DevSuite license.<br/>If you are a software developer <b>with</b> a Ralrinia.DevSuite license, Click <a href='INTLINK:{2}'>here</a>,<br/>or click <a href='INTLINK:{3}'>here</a> if you are <b>not</b> a software developer.", new object[]
                {
                    LicenseMessage.ApplicationDescription,
                    Qdsb6.c,
                    Qdsb6.b,
                    Qdsb6.d
                });
                message.Title = "Ralrinia.DevSuite.Components runtime license not found";
                message.Text = string.Format("<big step='1'>{0}</big>", text);
            }
        } else if (page == Qdsb6.b) {
            // The only page with a showlicx link, besides the back link to Qdsb6.a. The tool link
            // falls back to bold text when the tool file is absent.
            string text = string.Format(System.Globalization.CultureInfo.InvariantCulture, "You are a <b>software developer with</b> a license.<br/><br/>Because you see this message, your license is currently <b>not in a valid state</b> or the <b>LICX of your project</b> is not correct.<br/><br/>Open {0} to view your current license state.<br/><br/>If your license is in a valid state, you may want to check the LICX file for your project, there should be an entry (with the correct version) for every control you use. Click <a href='showlicx'>Show LICX</a> to see an example. You can copy that into your LICX file. Visit <a href='http://www.componentvendor.example/documents'>www.componentvendor.example/documents</a> for more information on .NET Licensing.<br/><br/>Contact <a href='mailto:servicedesk@componentvendor.example'>servicedesk@componentvendor.example</a> if you need additional help on licensing.<br/><br/>You are <b>not allowed to redistribute this build</b> because it does not contain a valid Ralrinia.DevSuite license.<br/><br/><a href='INTLINK:{1}'>Back</a>", new object[]
            {
                LicenseMessage.RegistrationToolLink,
                Qdsb6.a
            });
            message.Title = "Software developer with a license";
            message.Text = string.Format("<big step='1'>{0}</big>", text);
        } else if (page == Qdsb6.c) {
            // The argument at index 1 is not referenced by the format string; the placeholders
            // used are {0}, {2} and {3}. Their order must stay in step with the array: days,
            // purchase link, back-link page.
            string text = string.Format(System.Globalization.CultureInfo.InvariantCulture, "You are a <b>software developer without</b> a license.<br/><br/>You can build applications with Ralrinia.DevSuite.Components for a <b>trial period of {0} days</b>. When the trial period is expired, you can compile applications that use Ralrinia.DevSuite.Components or use it in DesignTime, but you will have to wait a longer period on the build dialog.<br/><br/>To retieve a valid license, <b>please buy Ralrinia.DevSuite.Components</b> via {2}.<br/><br/>You are <b>not allowed to redistribute this build</b> because it does not contain a valid Ralrinia.DevSuite license.<br/><br/><a href='INTLINK:{3}'>Back</a>", new object[]
            {
                30,
                2,
                LicenseMessage.PurchaseLink,
                Qdsb6.a
            });
            message.Title = "Software developer without a license";
            message.Text = string.Format("<big step='1'>{0}</big>", text);
        } else if (page == Qdsb6.d) {
            // Uses the same application description as the runtime-license page, so an end user
            // sees the same name and company there.
            string text = string.Format(System.Globalization.CultureInfo.InvariantCulture, "You are a <b>not a software developer</b>, but an end user.<br/><br/>This application: {0}, was created without <b>a valid Ralrinia.DevSuite license</b>. The distribution of this application is therefore <b>illegal</b>. Please notify the manufacturer of this application or notify RALRINIA via <a href='mailto:servicedesk@componentvendor.example'>servicedesk@componentvendor.example</a>.<br/><br/><a href='INTLINK:{1}'>Back</a>", new object[]
            {
                LicenseMessage.ApplicationDescription,
                Qdsb6.a
            });
            message.Title = "End user";
            message.Text = string.Format("<big step='1'>{0}</big>", text);
        }
        // Returned even when no branch set anything, so callers may receive null Title and Text.
        return message;
    }
}
