partial class SearchForm
{
	private global::System.ComponentModel.IContainer components;
	
	private global::System.Windows.Forms.Label searchLabel;
	
	private global::System.Windows.Forms.ListView resultsListView;
	
	private global::System.Windows.Forms.ColumnHeader pathColumnHeader;
	
	private global::System.Windows.Forms.ColumnHeader valueColumnHeader;
	
	private global::System.Windows.Forms.Label resultCountLabel;
	
	private global::System.Windows.Forms.TextBox searchTextBox;
	
	private global::System.Windows.Forms.Button searchButton;
	
	private global::System.Windows.Forms.Label hintLabel;
	
	private global::System.Windows.Forms.CheckBox caseSensitiveCheckBox;
	
	private global::System.Windows.Forms.ContextMenuStrip resultsContextMenu;
	
	private global::System.Windows.Forms.ToolStripMenuItem copyPathMenuItem;
	
	private global::System.Windows.Forms.CheckBox regexCheckBox;
	
	/// <summary>
	/// Builds the controls. The column-click handler cycles the sort: a new column starts
	/// ascending, and a repeat click on the same column flips the direction.
	/// </summary>
	private void InitializeComponent()
	{
		components = new global::System.ComponentModel.Container();
		global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(SearchForm));
		searchLabel = new global::System.Windows.Forms.Label();
		resultsListView = new global::System.Windows.Forms.ListView();
		pathColumnHeader = new global::System.Windows.Forms.ColumnHeader();
		valueColumnHeader = new global::System.Windows.Forms.ColumnHeader();
		resultCountLabel = new global::System.Windows.Forms.Label();
		searchTextBox = new global::System.Windows.Forms.TextBox();
		searchButton = new global::System.Windows.Forms.Button();
		hintLabel = new global::System.Windows.Forms.Label();
		caseSensitiveCheckBox = new global::System.Windows.Forms.CheckBox();
		resultsContextMenu = new global::System.Windows.Forms.ContextMenuStrip(components);
		copyPathMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
		regexCheckBox = new global::System.Windows.Forms.CheckBox();
		resultsContextMenu.SuspendLayout();
		this.SuspendLayout();
		searchLabel.AutoSize = true;
		searchLabel.Location = new global::System.Drawing.Point(13, 13);
		searchLabel.Name = ObfuscatedStrings.DecodeString(959981148);
		searchLabel.Size = new global::System.Drawing.Size(67, 13);
		searchLabel.TabIndex = 0;
		searchLabel.Text = ObfuscatedStrings.DecodeString(959981100);
		resultsListView.Anchor = (((global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Bottom) | global::System.Windows.Forms.AnchorStyles.Left) | global::System.Windows.Forms.AnchorStyles.Right);
		resultsListView.Columns.AddRange(new global::System.Windows.Forms.ColumnHeader[] { pathColumnHeader, valueColumnHeader });
		resultsListView.ContextMenuStrip = resultsContextMenu;
		resultsListView.FullRowSelect = true;
		resultsListView.Location = new global::System.Drawing.Point(16, 59);
		resultsListView.MultiSelect = false;
		resultsListView.Name = ObfuscatedStrings.DecodeString(959981115);
		resultsListView.ShowGroups = false;
		resultsListView.Size = new global::System.Drawing.Size(364, 282);
		resultsListView.TabIndex = 4;
		resultsListView.UseCompatibleStateImageBehavior = false;
		resultsListView.View = global::System.Windows.Forms.View.Details;
		resultsListView.ColumnClick += new global::System.Windows.Forms.ColumnClickEventHandler((object sender, global::System.Windows.Forms.ColumnClickEventArgs args) => 
		{
			if (args.Column != sortColumn)
			{
				sortColumn = args.Column;
				resultsListView.Sorting = global::System.Windows.Forms.SortOrder.Ascending;
			}
			else if (resultsListView.Sorting == global::System.Windows.Forms.SortOrder.Ascending)
			{
				resultsListView.Sorting = global::System.Windows.Forms.SortOrder.Descending;
			}
			else
			{
				resultsListView.Sorting = global::System.Windows.Forms.SortOrder.Ascending;
			}
			ListViewNative.SetSortIcon(resultsListView, args.Column, resultsListView.Sorting);
			resultsListView.Sort();
			resultsListView.ListViewItemSorter = new ListViewItemComparer(args.Column, resultsListView.Sorting);
			return;
		});
		pathColumnHeader.Tag = global::System.String.Empty;
		pathColumnHeader.Text = ObfuscatedStrings.DecodeString(959981077);
		pathColumnHeader.Width = 200;
		valueColumnHeader.Tag = global::System.String.Empty;
		valueColumnHeader.Text = ObfuscatedStrings.DecodeString(959981080);
		valueColumnHeader.Width = 150;
		resultCountLabel.Anchor = (global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Left);
		resultCountLabel.AutoSize = true;
		resultCountLabel.Location = new global::System.Drawing.Point(13, 344);
		resultCountLabel.Name = ObfuscatedStrings.DecodeString(959982060);
		resultCountLabel.Size = new global::System.Drawing.Size(57, 13);
		resultCountLabel.TabIndex = 4;
		resultCountLabel.Text = ObfuscatedStrings.DecodeString(959981135);
		searchTextBox.Anchor = ((global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Left) | global::System.Windows.Forms.AnchorStyles.Right);
		searchTextBox.Location = new global::System.Drawing.Point(86, 10);
		searchTextBox.Name = ObfuscatedStrings.DecodeString(959982077);
		searchTextBox.Size = new global::System.Drawing.Size(213, 20);
		searchTextBox.TabIndex = 0;
		searchTextBox.KeyDown += new global::System.Windows.Forms.KeyEventHandler(SearchTextBox_KeyDown);
		searchButton.Anchor = (global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Right);
		searchButton.Location = new global::System.Drawing.Point(305, 8);
		searchButton.Name = ObfuscatedStrings.DecodeString(959982025);
		searchButton.Size = new global::System.Drawing.Size(75, 23);
		searchButton.TabIndex = 1;
		searchButton.Text = ObfuscatedStrings.DecodeString(959981988);
		searchButton.UseVisualStyleBackColor = true;
		searchButton.Click += new global::System.EventHandler(SearchButton_Click);
		hintLabel.Anchor = (global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Right);
		hintLabel.AutoSize = true;
		hintLabel.Location = new global::System.Drawing.Point(247, 344);
		hintLabel.Name = ObfuscatedStrings.DecodeString(960020875);
		hintLabel.Size = new global::System.Drawing.Size(133, 13);
		hintLabel.TabIndex = 7;
		hintLabel.Text = ObfuscatedStrings.DecodeString(959982006);
		caseSensitiveCheckBox.AutoSize = true;
		caseSensitiveCheckBox.Location = new global::System.Drawing.Point(86, 36);
		caseSensitiveCheckBox.Name = ObfuscatedStrings.DecodeString(959981972);
		caseSensitiveCheckBox.Size = new global::System.Drawing.Size(82, 17);
		caseSensitiveCheckBox.TabIndex = 2;
		caseSensitiveCheckBox.Text = ObfuscatedStrings.DecodeString(959981923);
		caseSensitiveCheckBox.UseVisualStyleBackColor = true;
		resultsContextMenu.Items.AddRange(new global::System.Windows.Forms.ToolStripItem[] { copyPathMenuItem });
		resultsContextMenu.Name = ObfuscatedStrings.DecodeString(959987329);
		resultsContextMenu.Size = new global::System.Drawing.Size(136, 26);
		resultsContextMenu.Opening += new global::System.ComponentModel.CancelEventHandler(ResultsContextMenu_Opening);
		copyPathMenuItem.Name = ObfuscatedStrings.DecodeString(959981937);
		copyPathMenuItem.Size = new global::System.Drawing.Size(135, 22);
		copyPathMenuItem.Text = ObfuscatedStrings.DecodeString(959981905);
		copyPathMenuItem.Click += new global::System.EventHandler(CopyPathMenuItem_Click);
		regexCheckBox.AutoSize = true;
		regexCheckBox.Location = new global::System.Drawing.Point(174, 36);
		regexCheckBox.Name = ObfuscatedStrings.DecodeString(959981870);
		regexCheckBox.Size = new global::System.Drawing.Size(116, 17);
		regexCheckBox.TabIndex = 3;
		regexCheckBox.Text = ObfuscatedStrings.DecodeString(959981882);
		regexCheckBox.UseVisualStyleBackColor = true;
		this.AcceptButton = searchButton;
		this.AutoScaleDimensions = new global::System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
		this.ClientSize = new global::System.Drawing.Size(392, 366);
		this.Controls.Add(regexCheckBox);
		this.Controls.Add(caseSensitiveCheckBox);
		this.Controls.Add(hintLabel);
		this.Controls.Add(searchButton);
		this.Controls.Add(searchTextBox);
		this.Controls.Add(resultCountLabel);
		this.Controls.Add(resultsListView);
		this.Controls.Add(searchLabel);
		this.Icon = ((global::System.Drawing.Icon)resources.GetObject(ObfuscatedStrings.DecodeString(960012970)));
		this.MinimizeBox = false;
		this.MinimumSize = new global::System.Drawing.Size(300, 300);
		this.Name = ObfuscatedStrings.DecodeString(959981840);
		this.Text = ObfuscatedStrings.DecodeString(959981793);
		resultsContextMenu.ResumeLayout(false);
		this.ResumeLayout(false);
		this.PerformLayout();
	}
}
