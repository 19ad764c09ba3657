/*
 * Hosts an interactive console that runs typed or edited Lua text through Global.Lua and shows its
 * debug output. The constructor routes LuaHelp.LuaDebugOutput through a StreamWriter over the
 * nested TextBoxStream, so script output lands in textBoxConsole until FormClosed sets it back to
 * null. Send and both Execute menu items share one pattern. Each echoes the text, then hands
 * Global.Game.Invoker a delegate that sets ErrorHandler.TamperBit and UIInput.SkipUIInput, runs
 * the text, writes any exception through LuaHelp and ends with the CONSOLE_BEGIN prompt.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Yargis;
using YargisEditor.Properties;
using YargisEditor.Langauge;
using Yargis.GUI;

public sealed class ConsoleForm : Form
{
    #region Constructors / Destructors

    /// <summary>
    /// Creates a new ConsoleForm.
    /// </summary>
    public ConsoleForm()
    {
        InitializeComponent();

        this.textBoxConsole.Text = CONSOLE.CONSOLE_BEGIN;

        StreamWriter writer = new StreamWriter(new TextBoxStream(this.textBoxConsole));

        // AutoFlush makes the writer flush TextBoxStream after every write, so output reaches the
        // text box at once rather than waiting in the writer's buffer.
        writer.AutoFlush = true;
        LuaHelp.LuaDebugOutput = writer;
    }

    /// <summary>
    /// When the form closes, stop using the custom console.
    /// </summary>
    private void FormClosedReleaseStream(object sender, FormClosedEventArgs e)
    {
        LuaHelp.LuaDebugOutput = null;
    }

    /// <summary>
    /// Convenience function for doing a LuaDoString.
    /// </summary>
    private void ButtonSendClickSendCommand(object sender, EventArgs e)
    {
        // Even blank text is echoed and passed to DoString; only the history step below skips it.
        string txt = this.comboBoxCommand.Text;
        
        this.comboBoxCommand.Text = string.Empty;

        this.textBoxConsole.AppendText(txt + CONSOLE.CONSOLE_LINE);
        
        if (!string.IsNullOrWhiteSpace(txt))
        {
            bool exists = false;

            foreach (var item in this.comboBoxCommand.Items)
            {
                // Matching is exact and case-sensitive, and a repeated command stays where it is
                // rather than moving to the top.
                if (((string)item) == txt)
                {
                    exists = true;
                    break;
                }
            }

            if (!exists)
            {
                this.comboBoxCommand.Items.Insert(0, txt);
                // With a limit of 3 and items [c, b, a], sending d inserts it first to give [d, c,
                // b, a], four items, so the last one, a, is removed.
                if (this.comboBoxCommand.Items.Count > Settings.Default.Console_MaxHistoryLines)
                {
                    this.comboBoxCommand.Items.RemoveAt(this.comboBoxCommand.Items.Count - 1);
                }
            }
        }

        // The script runs in the delegate given to Global.Game.Invoker, not in this handler, and
        // the prompt is written after DoString whether it returned or threw.
        Global.Game.Invoker.Invoke(() =>
            {
                ErrorHandler.TamperBit = true;
                UIInput.SkipUIInput = true;

                try
                {
                    Global.Lua.DoString(txt, "ConsoleCommand"); 
                }
                catch (Exception x)
                {
                    LuaHelp.WriteLine(CONSOLE.CONSOLE_EXCEPTION + x.ToString());
                }

                LuaHelp.Write(CONSOLE.CONSOLE_BEGIN);
            });
    }

    protected override void OnEnter(EventArgs e)
    {
        base.OnEnter(e);

        this.comboBoxCommand.Focus();
    }

    protected override void OnKeyDown(KeyEventArgs e)
    {
        base.OnKeyDown(e);

        this.KeyDownHandler(e);
    }

    /// <summary>
    /// Wired to the console box, the combo box and the Send button, so Escape closes the form while
    /// any of them has focus.
    /// </summary>
    private void KeyDownEventHandler(object sender, KeyEventArgs e)
    {
        this.KeyDownHandler(e);
    }

    private void KeyDownHandler(KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Escape)
        {
            this.Close();
        }

    }

    /// <summary>
    /// Runs the editor's value only on OK, under the chunk name ConsoleObject instead of
    /// ConsoleCommand, with the same flags, exception capture and trailing prompt as Send; a
    /// non-string value becomes null through the as cast.
    /// </summary>
    private void MenuItemExecuteObjectClick(object sender, EventArgs e)
    {
        LuaEditorForm form = new LuaEditorForm();
        form.SetData(null, null, string.Empty);

        if (form.ShowDialog() == DialogResult.OK)
        {
            string txt = form.GetValue() as string;

            this.textBoxConsole.AppendText(txt + CONSOLE.CONSOLE_LINE);

            Global.Game.Invoker.Invoke(() =>
                {
                    ErrorHandler.TamperBit = true;
                    UIInput.SkipUIInput = true;

                    try
                    {
                        Global.Lua.DoString(txt, "ConsoleObject");
                    }
                    catch (Exception x)
                    {
                        LuaHelp.WriteLine(CONSOLE.CONSOLE_EXCEPTION + x.ToString());
                    }

                    LuaHelp.Write(CONSOLE.CONSOLE_BEGIN);
                });
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    #endregion

    #region Windows Form Designer generated code

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.TextBox textBoxConsole;
    private System.Windows.Forms.ComboBox comboBoxCommand;
    private System.Windows.Forms.Button buttonSend;
    private System.Windows.Forms.ContextMenuStrip contextMenuStripConsole;
    private System.Windows.Forms.ToolStripMenuItem menuItemExecuteAll;
    private System.Windows.Forms.ToolStripMenuItem menuItemExecuteObject;
    private System.Windows.Forms.ToolStripMenuItem menuItemClear;

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConsoleForm));
        this.textBoxConsole = new System.Windows.Forms.TextBox();
        this.comboBoxCommand = new System.Windows.Forms.ComboBox();
        this.buttonSend = new System.Windows.Forms.Button();
        this.contextMenuStripConsole = new System.Windows.Forms.ContextMenuStrip(this.components);
        this.menuItemExecuteAll = new System.Windows.Forms.ToolStripMenuItem();
        this.menuItemExecuteObject = new System.Windows.Forms.ToolStripMenuItem();
        this.menuItemClear = new System.Windows.Forms.ToolStripMenuItem();
        this.contextMenuStripConsole.SuspendLayout();
        this.SuspendLayout();
        // 
        // textBoxConsole
        // 
        this.textBoxConsole.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                    | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.textBoxConsole.Location = new System.Drawing.Point(13, 13);
        this.textBoxConsole.Multiline = true;
        this.textBoxConsole.Name = "textBoxConsole";
        this.textBoxConsole.ReadOnly = true;
        this.textBoxConsole.ScrollBars = System.Windows.Forms.ScrollBars.Both;
        this.textBoxConsole.Size = new System.Drawing.Size(267, 215);
        this.textBoxConsole.TabIndex = 2;
        this.textBoxConsole.KeyDown += new System.Windows.Forms.KeyEventHandler(this.KeyDownEventHandler);
        // 
        // comboBoxCommand
        // 
        this.comboBoxCommand.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.comboBoxCommand.Location = new System.Drawing.Point(12, 236);
        this.comboBoxCommand.Name = "comboBoxCommand";
        this.comboBoxCommand.Size = new System.Drawing.Size(186, 21);
        this.comboBoxCommand.TabIndex = 0;
        this.comboBoxCommand.KeyDown += new System.Windows.Forms.KeyEventHandler(this.KeyDownEventHandler);
        // 
        // buttonSend
        // 
        this.buttonSend.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.buttonSend.Location = new System.Drawing.Point(205, 234);
        this.buttonSend.Name = "buttonSend";
        this.buttonSend.Size = new System.Drawing.Size(75, 23);
        this.buttonSend.TabIndex = 1;
        this.buttonSend.Text = "Send";
        this.buttonSend.UseVisualStyleBackColor = true;
        this.buttonSend.Click += new System.EventHandler(this.ButtonSendClickSendCommand);
        this.buttonSend.KeyDown += new System.Windows.Forms.KeyEventHandler(this.KeyDownEventHandler);
        // 
        // contextMenuStripConsole
        // 
        this.contextMenuStripConsole.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.menuItemExecuteAll,
        this.menuItemExecuteObject,
        this.menuItemClear});
        this.contextMenuStripConsole.Name = "contextMenuStripConsole";
        this.contextMenuStripConsole.Size = new System.Drawing.Size(222, 92);
        // 
        // menuItemExecuteAll
        // 
        this.menuItemExecuteAll.Name = "AOItemExecute";
        this.menuItemExecuteAll.Size = new System.Drawing.Size(221, 22);
        this.menuItemExecuteAll.Text = "Execute on all Player Objects";
        this.menuItemExecuteAll.Click += new System.EventHandler((object sender, EventArgs e) =>
        {
            LuaEditorForm form = new LuaEditorForm();
            form.SetData(null, null, string.Empty);

            if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string txt = form.GetValue() as string;

                this.textBoxConsole.AppendText("Execute ==> '" + txt + "' on all Player Objects." + CONSOLE.CONSOLE_LINE);

                Global.Game.Invoker.Invoke(() =>
                {
                    ErrorHandler.TamperBit = true;
                    UIInput.SkipUIInput = true;

                    try
                    {
                        LuaHelp.ForEach(Global.Session.Objects, txt);
                    }
                    catch (Exception x)
                    {
                        LuaHelp.WriteLine(CONSOLE.CONSOLE_EXCEPTION + x.ToString());
                    }

                    LuaHelp.Write(CONSOLE.CONSOLE_BEGIN);
                });
            }
        });
        // 
        // menuItemExecuteObject
        // 
        this.menuItemExecuteObject.Name = "AOItemExecuteQuery";
        this.menuItemExecuteObject.Size = new System.Drawing.Size(221, 22);
        this.menuItemExecuteObject.Text = "Execute on Object";
        this.menuItemExecuteObject.Click += new System.EventHandler(this.MenuItemExecuteObjectClick);
        // 
        // menuItemClear
        // 
        this.menuItemClear.Name = "AOItemClear";
        this.menuItemClear.Size = new System.Drawing.Size(221, 22);
        this.menuItemClear.Text = "Clear Console";
        this.menuItemClear.Click += new System.EventHandler((object sender, EventArgs e) =>
        {
            this.textBoxConsole.Clear();
        });
        // 
        // ConsoleForm
        // 
        this.AcceptButton = this.buttonSend;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(292, 266);
        this.ContextMenuStrip = this.contextMenuStripConsole;
        this.Controls.Add(this.buttonSend);
        this.Controls.Add(this.comboBoxCommand);
        this.Controls.Add(this.textBoxConsole);
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.MinimizeBox = false;
        this.MinimumSize = new System.Drawing.Size(300, 300);
        this.Name = "ConsoleForm";
        this.Text = "Mapping Console";
        this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormClosedReleaseStream);
        this.contextMenuStripConsole.ResumeLayout(false);
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    /// <summary>
    /// Write only collects decoded text in bufferedWrite, and Flush moves it into the text box, so
    /// output appears only as flushes happen.
    /// </summary>
    private sealed class TextBoxStream : System.IO.Stream
    {
        private System.Windows.Forms.TextBox target;
        private System.Text.StringBuilder bufferedWrite;
        private AppendTextHandler invoke;

        public TextBoxStream(System.Windows.Forms.TextBox target)
        {
            this.target = target;
            this.bufferedWrite = new System.Text.StringBuilder();

            this.invoke = new AppendTextHandler(this.AppendTextMethod);
        }

        public override bool CanRead
        {
            get { return false; }
        }

        public override bool CanWrite
        {
            get { return true; }
        }

        public override bool CanSeek
        {
            get { return false; }
        }

        public override long Length
        {
            get { return bufferedWrite.Length; }
        }

        public override long Position
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            // Bytes are decoded as UTF-8, the encoding of the StreamWriter that writes them.
            string str = System.Text.Encoding.UTF8.GetString(buffer, offset, count);

            this.bufferedWrite.Append(str);
        }

        /// <summary>
        /// The buffer is taken and cleared before appending; when called off the text box's thread,
        /// Control.Invoke runs the append on the thread that owns the control and waits for it to
        /// finish.
        /// </summary>
        public override void Flush()
        {
            string buffer = this.bufferedWrite.ToString();

            this.bufferedWrite.Clear();

            if (this.target.InvokeRequired)
            {
                this.target.Invoke(this.invoke, new object[] { buffer });
            }
            else
            {
                this.invoke.Invoke(buffer);
            }
        }

        private void AppendTextMethod(string value)
        {
            this.target.AppendText(value);
        }

        public override long Seek(long offset, System.IO.SeekOrigin origin)
        {
            throw new NotSupportedException();
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Values from Int32.MaxValue up are refused with BUFFER_MAX_SIZE, while smaller values
        /// truncate or pad the pending text.
        /// </summary>
        public override void SetLength(long value)
        {
            if (value >= (long)Int32.MaxValue)
            {
                throw new ArgumentException(CONSOLE.BUFFER_MAX_SIZE, "value");
            }

            this.bufferedWrite.Length = (int)value;
        }

        internal delegate void AppendTextHandler(string value);
    }

    #endregion
}
