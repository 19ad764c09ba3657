using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Reflection;
using Yargis;
using CoreClasses;
using DPSF;
using DPSF.ParticleSystems;
using Yargis.Auxiliary;
using YargisEditor;

/// <summary>
/// The startup procedure for the game editor.
/// </summary>
static class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        //Begin by testing if we have windows XNA.
        XNAInstallStatus.HandleXNANotInstalled();
        
        // The work is in a separate method, called only after the XNA check has run.
        Prim(args);
    }

    //The main work of the program.
    static void Prim(string[] args)
    {
        //Install the error handler.
        ErrorHandler.InstallErrorHandler(Language.Error_BadThingHappened, Language.Error_ErrorOccured, Language.Error_MessageFileName);

        //Set the current directory to the location of the editor.
        Directory.SetCurrentDirectory(new FileInfo(Assembly.GetEntryAssembly().Location).DirectoryName);

        //Set the main thread name.
        if (Thread.CurrentThread.Name == null)
            Thread.CurrentThread.Name = "Main";

        //Begin the editor.
        //Handle startup parameters.
        CommandLineOptions cmdLine = new CommandLineOptions(args);

        //Setup the culture.
        Threads.SetThreadCulture();
        
        //Begin the new startup code.
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);

        // Debug mode skips the first splash, so the later splash check also stays skipped.
        if (!cmdLine.GetDebugMode())
        {
            //Startup splash screen.
            YargisSplashForm splashForm = new YargisSplashForm();
            CoreClasses.Global.frmSplash = splashForm;
            splashForm.LaunchSplashScreenThreaded();
        }

        //Setup CoreClasses
        ExtractIcon extractIcon = new ExtractIcon(Assembly.GetExecutingAssembly().Location);
        Activation activationObject = new Activation(Language.Error_ErrorOccured, 9, 10, "Customer ID", extractIcon.Icon, "Product Key", Application.StartupPath + @"\Resources\", Yargis.Global.SettingsFile, null, true, true);
        bool startGame = activationObject.Activated();
        extractIcon.Dispose();
        // Without activation the editor exits before any game objects are built.
        if (!startGame)
            return;

        StartEditor(cmdLine, args);
    }

    //Starts the editor; runs only behind the activation check.
    static void StartEditor(CommandLineOptions cmdLine, string[] args)
    {
        //Show our startup splash form.
        if (CoreClasses.Global.frmSplash != null)
        {
            // A fresh splash form is made here to show load status.
            CoreClasses.Global.frmSplash = new YargisSplashForm();
            ((YargisSplashForm)CoreClasses.Global.frmSplash).LaunchSplashScreenThreaded();
            ((YargisSplashForm)CoreClasses.Global.frmSplash).SetLoadStatus(Language.Editor_InitializeEditorStatus);
        }

        //Version checking.
        if (!cmdLine.GetVerbose())
        {
            // Verbose mode skips the version check; a mismatch ends startup, but a failed check
            // only warns and continues.
            if (!CheckVersionsMatch())
                return;
        }

        //Register the new editor interface UI.
        PropertySupportUtils.RegisterTypeDescriptors();

        //Create the game.
        EditorContext game = new EditorContext(new YargisArguments(args));

        //Load the startup mod if we should.
        if (cmdLine.GetExtraArgument() != null)
        {
            String modName = cmdLine.GetExtraArgument();

            //Define other events here.
            EventHandler startupModEv = delegate(Object sender, EventArgs e)
            {
                if (!String.IsNullOrWhiteSpace(modName))
                {
                    game.ModLoader.LoadMod(modName);
                    modName = null;
                }
            };

            // The handler clears modName after its first load, so the mod loads only once even if
            // Shown fires again.
            game.Shown += startupModEv;
        }

        game.Game.Settings.loadStorage = false;
        game.Game.Settings.setContentRootDir = true;
        game.Game.Settings.GraphicsFullScreen = false;
        game.Game.Settings.InputAltEnterFullScreen = false;

        // Editor setup runs only after content loading finishes, since the screen and mod loader
        // need it.
        game.Game.LoadContentDone += delegate()
        {
            //Show the main menu.
            game.Game.SetWindowsLoadStatus("Loading main menu...");
            game.Game.GUI.Screen = new HudScreen();

            game.ModLoader.Initialize();
            game.InitializeEditor();

            XEL.Xel.Graphics.ShowComputerMouse = true;
            XEL.Xel.Graphics.ShowGameMouse = false;

            //Close the splash.
            Activation.CloseSplash();

            game.Show();
        };

        game.Game.Run();
        return;
    }

    public static bool CheckVersionsMatch()
    {
        try
        {
            String editorXNAVer = Assembly.GetAssembly(typeof(YargisGame)).GetName().Version.ToString();
            String gameLibraryXNAVer = Assembly.GetAssembly(typeof(EditorContext)).GetName().Version.ToString();

            //These version numbers must match!
            if (editorXNAVer != gameLibraryXNAVer)
            {
                // The two numbers are swapped in the message text relative to their variable
                // names.
                MessageBox.Show("The version number of the game library you are using (" + editorXNAVer + ") does not match the version your editor was built with (" + gameLibraryXNAVer + ").\nTo resolve, please re-extract the latest version of the editor and game library.", "Version Mismatch Detected", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show("Could not check version number, reason: " + ex.ToString(), "Version Mismatch Detected", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        return true;
    }
}
