// Stand-in for the game library's windows (MainForm, YargisSplashForm): plain WinForms forms; a stand-in, not the real library.
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

/// <summary>The game's main window (the stand-in shows an empty window).</summary>
public class MainForm : Form
{
    public MainForm()
    {
        Text = "Game";
        ClientSize = new Size(640, 480);
        StartPosition = FormStartPosition.CenterParent;
    }
}

/// <summary>The start-up splash: a small borderless window with a status line, run on its own thread.</summary>
public class YargisSplashForm : Form
{
    private readonly Label statusLabel;
    private string status = "Loading...";

    public YargisSplashForm()
    {
        FormBorderStyle = FormBorderStyle.None;
        StartPosition = FormStartPosition.CenterScreen;
        ShowInTaskbar = false;
        ClientSize = new Size(360, 80);
        statusLabel = new Label
        {
            Dock = DockStyle.Fill,
            TextAlign = ContentAlignment.MiddleCenter,
            Text = status,
        };
        Controls.Add(statusLabel);
    }

    /// <summary>The splash that is up, if any (its load status is what YargisGame.SetWindowsLoadStatus sets).</summary>
    internal static YargisSplashForm Current { get; private set; }

    /// <summary>
    /// Shows the splash on a background thread of its own (with its own message loop), so the splash never
    /// keeps the process alive.
    /// </summary>
    public void LaunchSplashScreenThreaded()
    {
        Current = this;
        Thread thread = new Thread(() => Application.Run(this));
        thread.IsBackground = true;
        thread.SetApartmentState(ApartmentState.STA);
        thread.Name = "Splash";
        thread.Start();
    }

    public void SetLoadStatus(string status)
    {
        this.status = status;
        if (IsHandleCreated && !IsDisposed)
        {
            try
            {
                Invoke(new Action(() => statusLabel.Text = this.status));
            }
            catch (InvalidOperationException)
            {
                // The splash closed meanwhile.
            }
        }
    }

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        statusLabel.Text = status;
    }

    protected override void OnFormClosed(FormClosedEventArgs e)
    {
        if (Current == this)
        {
            Current = null;
        }
        base.OnFormClosed(e);
    }
}
