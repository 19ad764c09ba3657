/*
 * Lets the user edit the alpha and color of the Primitive3D components that a set of entities
 * share, writing each change straight into the live components and undoing all of them on close
 * unless OK was chosen. LoadEntities must succeed before the form is shown. It checks that every
 * entity holds the same uniquely named primitives as the first one, keeps per-entity maps of the
 * live components and of copies of their starting values, and fills the grid with one row per
 * name. Grid edits, the color dialog and clipboard paste all end in SetAlpha or SetColor, which
 * update the row and the same-named component of every entity.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Yargis;
using Yargis.Components;
using Color = Microsoft.Xna.Framework.Color;

public sealed class ComponentColorEditorForm : Form
{
	private IContainer components;

	private Button buttonCancel;

	private Button buttonOK;

	private Label labelTitle;

	private DataGridView gridEntities;

	private ColorDialog colorDialog;

	private ContextMenuStrip contextMenu;

	private ToolStripMenuItem menuItemEdit;

	private ToolStripMenuItem menuItemCopy;

	private ToolStripMenuItem menuItemPaste;

	private DataGridViewTextBoxColumn Component;

	private DataGridViewTextBoxColumn Transparency;

	private DataGridViewTextBoxColumn ColorColumn;

	private EntityList selected_entities;

	/// <summary>
	/// Per entity index, snapshots of each primitive keyed by name, taken with Copy at load; only
	/// RestoreOriginalValues reads them.
	/// </summary>
	private Dictionary<string, Primitive3D>[] originalValues;

	/// <summary>
	/// Per entity index, the live primitives keyed by name; every setter writes through these, and
	/// index 0 also supplies the dialog's start color and the clipboard export.
	/// </summary>
	private Dictionary<string, Primitive3D>[] referenceValues;

	/// <summary>
	/// Set only by LoadEntities: true blocks a second load, and false makes OnShown throw.
	/// </summary>
	private bool valid;

	public static readonly string ClipboardFormat = ObfuscatedStrings.DecodeString(959980975);

	/// <summary>
	/// Indexes follow the AddRange order in InitializeComponent: 0 is the name, 1 the alpha and 2
	/// the color column.
	/// </summary>
	private static readonly int alphaColumn = 1;

	private static readonly int colorColumn = 2;

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	public ComponentColorEditorForm()
	{
		InitializeComponent();
	}

	private void InitializeComponent()
	{
		components = new Container();
		buttonCancel = new Button();
		buttonOK = new Button();
		labelTitle = new Label();
		gridEntities = new DataGridView();
		Component = new DataGridViewTextBoxColumn();
		Transparency = new DataGridViewTextBoxColumn();
		ColorColumn = new DataGridViewTextBoxColumn();
		contextMenu = new ContextMenuStrip(components);
		menuItemEdit = new ToolStripMenuItem();
		menuItemCopy = new ToolStripMenuItem();
		menuItemPaste = new ToolStripMenuItem();
		colorDialog = new ColorDialog();
		((ISupportInitialize)gridEntities).BeginInit();
		contextMenu.SuspendLayout();
		SuspendLayout();
		buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		buttonCancel.DialogResult = DialogResult.Cancel;
		buttonCancel.Location = new System.Drawing.Point(205, 238);
		buttonCancel.Name = ObfuscatedStrings.DecodeString(960013062);
		buttonCancel.Size = new System.Drawing.Size(75, 23);
		buttonCancel.TabIndex = 2;
		buttonCancel.Text = ObfuscatedStrings.DecodeString(960013077);
		buttonCancel.UseVisualStyleBackColor = true;
		buttonCancel.Click += buttonCancel_Click;
		buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		buttonOK.Location = new System.Drawing.Point(124, 238);
		buttonOK.Name = ObfuscatedStrings.DecodeString(960027164);
		buttonOK.Size = new System.Drawing.Size(75, 23);
		buttonOK.TabIndex = 1;
		buttonOK.Text = ObfuscatedStrings.DecodeString(960028143);
		buttonOK.UseVisualStyleBackColor = true;
		buttonOK.Click += buttonOK_Click;
		labelTitle.AutoSize = true;
		labelTitle.Location = new System.Drawing.Point(13, 13);
		labelTitle.Name = ObfuscatedStrings.DecodeString(960020875);
		labelTitle.Size = new System.Drawing.Size(192, 13);
		labelTitle.TabIndex = 3;
		labelTitle.Text = ObfuscatedStrings.DecodeString(959980931);
		gridEntities.AllowUserToAddRows = false;
		gridEntities.AllowUserToDeleteRows = false;
		gridEntities.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		gridEntities.Columns.AddRange(new DataGridViewColumn[] { Component, Transparency, ColorColumn });
		gridEntities.ContextMenuStrip = contextMenu;
		gridEntities.EditMode = DataGridViewEditMode.EditOnEnter;
		gridEntities.Location = new System.Drawing.Point(16, 30);
		gridEntities.MultiSelect = false;
		gridEntities.Name = ObfuscatedStrings.DecodeString(959980912);
		gridEntities.RowHeadersVisible = false;
		gridEntities.SelectionMode = DataGridViewSelectionMode.CellSelect;
		gridEntities.Size = new System.Drawing.Size(264, 202);
		gridEntities.TabIndex = 0;
		gridEntities.CellBeginEdit += gridEntities_CellBeginEdit;
		gridEntities.CellValidating += gridEntities_CellValidating;
		gridEntities.CellValueChanged += gridEntities_CellValueChanged;
		Component.FillWeight = 60f;
		Component.HeaderText = ObfuscatedStrings.DecodeString(960012802);
		Component.Name = ObfuscatedStrings.DecodeString(959980876);
		Component.ReadOnly = true;
		Component.SortMode = DataGridViewColumnSortMode.NotSortable;
		Component.Width = 60;
		Transparency.FillWeight = 60f;
		Transparency.HeaderText = ObfuscatedStrings.DecodeString(959980893);
		Transparency.Name = ObfuscatedStrings.DecodeString(959980833);
		Transparency.SortMode = DataGridViewColumnSortMode.NotSortable;
		Transparency.Width = 60;
		ColorColumn.FillWeight = 140f;
		ColorColumn.HeaderText = ObfuscatedStrings.DecodeString(959980863);
		ColorColumn.Name = ObfuscatedStrings.DecodeString(959980803);
		ColorColumn.Resizable = DataGridViewTriState.True;
		ColorColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
		ColorColumn.Width = 140;
		contextMenu.Items.AddRange(new ToolStripItem[] { menuItemEdit, menuItemCopy, menuItemPaste });
		contextMenu.Name = ObfuscatedStrings.DecodeString(959980817);
		contextMenu.Size = new System.Drawing.Size(147, 70);
		contextMenu.Opening += contextMenu_Opening;
		menuItemEdit.Name = ObfuscatedStrings.DecodeString(959980785);
		menuItemEdit.Size = new System.Drawing.Size(152, 22);
		menuItemEdit.Text = ObfuscatedStrings.DecodeString(959980757);
		menuItemEdit.Click += menuItemEdit_Click;
		menuItemCopy.Name = ObfuscatedStrings.DecodeString(959980718);
		menuItemCopy.Size = new System.Drawing.Size(152, 22);
		menuItemCopy.Text = ObfuscatedStrings.DecodeString(959980674);
		menuItemCopy.Click += menuItemCopy_Click;
		menuItemPaste.Name = ObfuscatedStrings.DecodeString(959980690);
		menuItemPaste.Size = new System.Drawing.Size(152, 22);
		menuItemPaste.Text = ObfuscatedStrings.DecodeString(959980663);
		menuItemPaste.Click += menuItemPaste_Click;
		colorDialog.FullOpen = true;
		AcceptButton = buttonOK;
		AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
		AutoScaleMode = AutoScaleMode.Font;
		CancelButton = buttonCancel;
		ClientSize = new System.Drawing.Size(292, 273);
		Controls.Add(gridEntities);
		Controls.Add(labelTitle);
		Controls.Add(buttonOK);
		Controls.Add(buttonCancel);
		MaximizeBox = false;
		MinimizeBox = false;
		MinimumSize = new System.Drawing.Size(300, 300);
		Name = ObfuscatedStrings.DecodeString(959980612);
		ShowInTaskbar = false;
		Text = ObfuscatedStrings.DecodeString(960010830);
		FormClosing += Form_FormClosing;
		((ISupportInitialize)gridEntities).EndInit();
		contextMenu.ResumeLayout(false);
		ResumeLayout(false);
		PerformLayout();
	}

	/// <summary>
	/// Returns false when the first entity has no primitive or repeats a name, or when another
	/// entity's names differ from the first entity's set. For example, if the first entity has A
	/// and B, an entity with only A ends with matchedCount 1 against 2, and an entity with A, B and
	/// C stops at C.
	/// </summary>
	public bool LoadEntities(EntityList entities)
	{
		if (valid)
		{
			throw new InvalidOperationException(ObfuscatedStrings.DecodeString(959980632));
		}
		if (entities == null)
		{
			throw new ArgumentNullException(ObfuscatedStrings.DecodeString(959980555), ObfuscatedStrings.DecodeString(959981545));
		}
		if (entities.Count == 0)
		{
			throw new ArgumentException(ObfuscatedStrings.DecodeString(959981560), ObfuscatedStrings.DecodeString(959981473));
		}
		List<DataGridViewRow> list = new List<DataGridViewRow>();
		originalValues = new Dictionary<string, Primitive3D>[entities.Count];
		referenceValues = new Dictionary<string, Primitive3D>[entities.Count];
		originalValues[0] = new Dictionary<string, Primitive3D>();
		referenceValues[0] = new Dictionary<string, Primitive3D>();
		HashSet<string> names = new HashSet<string>();
		for (int i = 0; i < entities[0].Components.Count; i++)
		{
			Primitive3D primitive3D = entities[0].Components[i] as Primitive3D;
			if (primitive3D == null)
			{
				continue;
			}
			DataGridViewRow dataGridViewRow = new DataGridViewRow();
			dataGridViewRow.Tag = primitive3D.Name;
			dataGridViewRow.CreateCells(gridEntities, primitive3D.Name, primitive3D.Alpha, primitive3D.Color);
			dataGridViewRow.Cells[colorColumn].Style.BackColor = ColorExtensions.ToDrawingColor(primitive3D.Color);
			dataGridViewRow.Cells[colorColumn].Style.ForeColor = GetContrastColor(dataGridViewRow.Cells[colorColumn].Style.BackColor);
			// A repeated name fails the whole load, since rows and both maps are keyed by name and
			// Add would throw on it.
			if (names.Contains(primitive3D.Name))
			{
				return false;
			}
			names.Add(primitive3D.Name);
			list.Add(dataGridViewRow);
			referenceValues[0].Add(primitive3D.Name, primitive3D);
			originalValues[0].Add(primitive3D.Name, primitive3D.Copy() as Primitive3D);
		}
		// No primitives on the first entity leaves valid false, which also skips the loop over the
		// other entities.
		valid = names.Count > 0;
		for (int j = 1; j < entities.Count && valid; j++)
		{
			originalValues[j] = new Dictionary<string, Primitive3D>(originalValues[0].Count);
			referenceValues[j] = new Dictionary<string, Primitive3D>(referenceValues[0].Count);
			int matchedCount = 0;
			// The scan stops at the first unknown name, or at a name seen twice in this entity
			// before Add, which would throw on it.
			for (int k = 0; k < entities[j].Components.Count && valid; k++)
			{
				Primitive3D primitive3D2 = entities[j].Components[k] as Primitive3D;
				if (primitive3D2 == null)
				{
					continue;
				}
				if (!names.Contains(primitive3D2.Name) || referenceValues[j].ContainsKey(primitive3D2.Name))
				{
					valid = false;
					break;
				}
				matchedCount++;
				referenceValues[j].Add(primitive3D2.Name, primitive3D2);
				originalValues[j].Add(primitive3D2.Name, primitive3D2.Copy() as Primitive3D);
			}
			// Counting matches catches entities that lack some names, because the inner loop
			// rejects only unknown or repeated ones.
			if (matchedCount != names.Count)
			{
				valid = false;
			}
		}
		if (valid)
		{
			selected_entities = entities;
			// Rows are added only after every entity has passed, so a failed load leaves the grid
			// empty.
			for (int l = 0; l < list.Count; l++)
			{
				gridEntities.Rows.Add(list[l]);
			}
			labelTitle.Text = string.Format(ObfuscatedStrings.DecodeString(959981492), names.Count, selected_entities.Count, (names.Count == 1) ? string.Empty : ObfuscatedStrings.DecodeString(959981411), (selected_entities.Count == 1) ? ObfuscatedStrings.DecodeString(960013214) : ObfuscatedStrings.DecodeString(960013192));
		}
		return valid;
	}

	protected override void OnShown(EventArgs e)
	{
		base.OnShown(e);
		// Showing the form without a successful LoadEntities throws here, after the base handler
		// has run.
		if (!valid)
		{
			throw new InvalidOperationException(ObfuscatedStrings.DecodeString(959981419));
		}
	}

	private void buttonCancel_Click(object sender, EventArgs e)
	{
		DialogResult = DialogResult.Cancel;
		Close();
	}

	private void buttonOK_Click(object sender, EventArgs e)
	{
		DialogResult = DialogResult.OK;
		Close();
	}

	private void contextMenu_Opening(object sender, CancelEventArgs e)
	{
		// The Edit item appears only on alpha or color cells; Copy and Paste stay visible on any
		// cell.
		if (gridEntities.CurrentCell != null && (gridEntities.CurrentCell.ColumnIndex == colorColumn || gridEntities.CurrentCell.ColumnIndex == alphaColumn))
		{
			menuItemEdit.Visible = true;
			return;
		}
		menuItemEdit.Visible = false;
	}

	private void menuItemEdit_Click(object sender, EventArgs e)
	{
		if (gridEntities.CurrentCell != null)
		{
			gridEntities.BeginEdit(true);
		}
	}

	private void gridEntities_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
	{
		// The color cell never enters text editing: the dialog runs instead, and cancelling the
		// edit keeps the grid from editing the Color value as text.
		if (e.ColumnIndex == colorColumn)
		{
			EditColor(e.RowIndex);
			e.Cancel = true;
		}
	}

	private void gridEntities_CellValueChanged(object sender, DataGridViewCellEventArgs e)
	{
		if (e.RowIndex < 0 || e.ColumnIndex != alphaColumn)
		{
			return;
		}
		DataGridViewCell dataGridViewCell = gridEntities[e.ColumnIndex, e.RowIndex];
		float result;
		// Only values that parse and lie within 0 to 1 are applied; a blank alpha passes
		// validation but is skipped here.
		if (dataGridViewCell.Value != null && float.TryParse(dataGridViewCell.Value.ToString(), out result) && result >= 0f && result <= 1f)
		{
			SetAlpha(e.RowIndex, result);
		}
	}

	/// <summary>
	/// A blank value is accepted without an error, while non-numbers and values below 0 or above 1
	/// cancel the edit and set an error text; for example, "1.5" gets the above-1 message.
	/// </summary>
	private void gridEntities_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
	{
		if (e.ColumnIndex != alphaColumn)
		{
			return;
		}
		gridEntities[e.ColumnIndex, e.RowIndex].ErrorText = string.Empty;
		if (e.FormattedValue == null)
		{
			return;
		}
		string text = e.FormattedValue.ToString().Trim();
		if (string.IsNullOrEmpty(text))
		{
			return;
		}
		float result;
		if (!float.TryParse(text, out result))
		{
			e.Cancel = true;
			gridEntities[e.ColumnIndex, e.RowIndex].ErrorText = ObfuscatedStrings.DecodeString(959981348);
		}
		else if (result < 0f)
		{
			e.Cancel = true;
			gridEntities[e.ColumnIndex, e.RowIndex].ErrorText = ObfuscatedStrings.DecodeString(959981370);
		}
		else if (result > 1f)
		{
			e.Cancel = true;
			gridEntities[e.ColumnIndex, e.RowIndex].ErrorText = ObfuscatedStrings.DecodeString(959981328);
		}
	}

	private void EditColor(int row)
	{
		// The dialog starts from entity 0's color, and cancelling it changes nothing.
		colorDialog.Color = ColorExtensions.ToDrawingColor(GetColor(row));
		if (colorDialog.ShowDialog(this) == DialogResult.OK)
		{
			SetColor(row, ColorExtensions.ToXnaColor(colorDialog.Color));
		}
	}

	/// <summary>
	/// Exports only entity 0's values, as a JSON array of objects holding name, alpha and packed
	/// color, in the dictionary's enumeration order.
	/// </summary>
	private void CopyToClipboard()
	{
		JArray jArray = new JArray();
		foreach (Primitive3D value in referenceValues[0].Values)
		{
			JObject jObject = new JObject();
			jObject.Add(ObfuscatedStrings.DecodeString(960012802), value.Name);
			jObject.Add(ObfuscatedStrings.DecodeString(959980893), value.Alpha);
			jObject.Add(ObfuscatedStrings.DecodeString(959980863), value.Color.PackedValue);
			jArray.Add(jObject);
		}
		Clipboard.SetData(ClipboardFormat, jArray.ToString());
	}

	/// <summary>
	/// Entries are matched to rows by position, not by their name field. A count mismatch or any
	/// parse failure is caught and reported in a message box, and entries applied before the
	/// failure stay applied.
	/// </summary>
	private void PasteFromClipboard()
	{
		if (!Clipboard.ContainsData(ClipboardFormat))
		{
			return;
		}
		object data = Clipboard.GetData(ClipboardFormat);
		try
		{
			JArray jArray = JArray.Parse(data as string);
			if (jArray.Count != gridEntities.Rows.Count)
			{
				throw new InvalidOperationException(ObfuscatedStrings.DecodeString(959981302));
			}
			for (int i = 0; i < jArray.Count; i++)
			{
				JObject jObject = jArray[i] as JObject;
				float alpha = float.Parse(jObject.GetValue(ObfuscatedStrings.DecodeString(959980893)).ToString());
				SetAlpha(i, alpha);
				Color color = new Color
				{
					PackedValue = uint.Parse(jObject.GetValue(ObfuscatedStrings.DecodeString(959980863)).ToString())
				};
				SetColor(i, color);
			}
		}
		catch (Exception ex)
		{
			MessageBox.Show(this, ObfuscatedStrings.DecodeString(959981217) + ex.Message, ObfuscatedStrings.DecodeString(959981187), MessageBoxButtons.OK, MessageBoxIcon.Hand);
		}
	}

	/// <summary>
	/// The row's Tag holds the component name, which keys every entity's map; the alpha goes to the
	/// cell and to that component on each entity.
	/// </summary>
	private void SetAlpha(int row, float alpha)
	{
		DataGridViewRow dataGridViewRow = gridEntities.Rows[row];
		// Mono raises CellValueChanged for an equal value too, which would call back here forever.
		if (!alpha.Equals(dataGridViewRow.Cells[alphaColumn].Value))
			dataGridViewRow.Cells[alphaColumn].Value = alpha;
		string key = dataGridViewRow.Tag as string;
		for (int i = 0; i < referenceValues.Length; i++)
		{
			Primitive3D primitive3D = referenceValues[i][key];
			primitive3D.Alpha = alpha;
		}
	}

	/// <summary>
	/// Like SetAlpha, but also repaints the cell background in the new color, with text in a
	/// contrasting color.
	/// </summary>
	private void SetColor(int row, Color color)
	{
		DataGridViewRow dataGridViewRow = gridEntities.Rows[row];
		dataGridViewRow.Cells[colorColumn].Value = color;
		dataGridViewRow.Cells[colorColumn].Style.BackColor = ColorExtensions.ToDrawingColor(color);
		dataGridViewRow.Cells[colorColumn].Style.ForeColor = GetContrastColor(dataGridViewRow.Cells[colorColumn].Style.BackColor);
		string key = dataGridViewRow.Tag as string;
		for (int i = 0; i < referenceValues.Length; i++)
		{
			Primitive3D primitive3D = referenceValues[i][key];
			primitive3D.Color = color;
		}
	}

	private Color GetColor(int row)
	{
		DataGridViewRow dataGridViewRow = gridEntities.Rows[row];
		return referenceValues[0][dataGridViewRow.Tag as string].Color;
	}

	private void menuItemCopy_Click(object sender, EventArgs e)
	{
		CopyToClipboard();
	}

	private void menuItemPaste_Click(object sender, EventArgs e)
	{
		PasteFromClipboard();
	}

	/// <summary>
	/// Brightness below 0.5 gets white text and anything else black; pure blue (0, 0, 255) has
	/// brightness 0.5 and so gets black.
	/// </summary>
	private static System.Drawing.Color GetContrastColor(System.Drawing.Color color)
	{
		if (color.GetBrightness() < 0.5f)
		{
			return System.Drawing.Color.White;
		}
		return System.Drawing.Color.Black;
	}

	private void Form_FormClosing(object sender, FormClosingEventArgs e)
	{
		// Any close whose result is not OK, such as Cancel, Escape through CancelButton or the
		// window's close box, undoes every live edit.
		if (DialogResult != DialogResult.OK)
		{
			RestoreOriginalValues();
		}
	}

	/// <summary>
	/// Copies only alpha and color from the snapshots back onto the live components, matched by
	/// entity index and name.
	/// </summary>
	private void RestoreOriginalValues()
	{
		for (int i = 0; i < originalValues.Length; i++)
		{
			foreach (Primitive3D value in originalValues[i].Values)
			{
				Primitive3D primitive3D = referenceValues[i][value.Name];
				primitive3D.Alpha = value.Alpha;
				primitive3D.Color = value.Color;
			}
		}
	}
}
