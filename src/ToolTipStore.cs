/*
 * Keeps the tooltips of a form's named controls, keyed by control name, parent name and form name,
 * and stores them in a five-column UTF-8 CSV. LoadToolTips first records each control's current
 * text and tooltip, then lets rows from the file replace those entries, then applies the tooltips
 * back to the controls. SaveToolTips writes the whole map in the same column order that loading
 * reads.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;
using ElencySolutions.CsvHelper;

internal sealed class ToolTipStore
{
    /// <summary>
    /// The key's second item is the direct parent's name, which for top-level controls is the form
    /// name, as in (buttonSend, ConsoleForm, ConsoleForm). The display text in the value is only
    /// used by SaveToolTips.
    /// </summary>
    private Dictionary<Tuple<string, string, string>, Tuple<string, string>> map;
    private Form form;

    public ToolTipStore(Form form)
    {
        this.form = form;
        this.map = new Dictionary<Tuple<string, string, string>, Tuple<string, string>>();
    }

    public void LoadToolTips(string file, ToolTip tips)
    {
        // Dictionary.Add throws on a key already present, so this needs a fresh map and no two
        // controls sharing a name under one parent; a second LoadToolTips call on one store raises
        // ArgumentException.
        this.PopulateMap(this.form, tips);
        if (new FileInfo(file).Exists)
        {
            // Any failure while reading or parsing is swallowed, which keeps the control entries
            // and the rows stored before it, and the tooltips are still applied below.
            try
            {
                CsvFile csvMain = new CsvFile();

                string csvText = File.ReadAllText(file, System.Text.Encoding.UTF8);
                csvMain.Populate(true, csvText, System.Text.Encoding.UTF8, false);

                for (int i = 0; i < csvMain.RecordCount; i++)
                {
                    if (csvMain[i].FieldCount >= 4)
                    {
                        Tuple<string, string, string> key = new Tuple<string, string, string>(csvMain[i, 0], csvMain[i, 1], csvMain[i, 2]);
                        Tuple<string, string> item;
                        // Rows with fewer than four fields are ignored. A four-field row, or a row
                        // whose fifth field is empty, stores an empty tooltip, which clears the
                        // control's current one.
                        if (csvMain[i].FieldCount == 5 && !string.IsNullOrEmpty(csvMain[i, 4]))
                        {
                            item = new Tuple<string, string>(csvMain[i, 3], csvMain[i, 4]);
                        }
                        else
                        {
                            item = new Tuple<string, string>(csvMain[i, 3], string.Empty);
                        }

                        this.map[key] = item;
                    }
                }
            }
            catch { }
        }

        this.SetTooltipsFromMap(this.form, tips);
    }

    private void PopulateMap(Control c, ToolTip tips)
    {
        foreach (Control control in c.Controls)
        {
            if (control.Name != string.Empty)
            {
                this.map.Add(new Tuple<string, string, string>(control.Name, c.Name, control.FindForm().Name), new Tuple<string, string>(control.Text, tips.GetToolTip(control)));
            }

            this.PopulateMap(control, tips);
        }
    }

    private void SetTooltipsFromMap(Control c, ToolTip tips)
    {
        foreach (Control control in c.Controls)
        {
            Tuple<string, string, string> key = new Tuple<string, string, string>(control.Name, c.Name, control.FindForm().Name);
            Tuple<string, string> item = null;

            if (this.map.TryGetValue(key, out item))
            {
                tips.SetToolTip(control, item.Item2);
            }

            this.SetTooltipsFromMap(control, tips);
        }
    }

    public void SaveToolTips(string file)
    {
        CsvFile csvMain = new CsvFile();
        csvMain.Headers.Add("ControlName");
        csvMain.Headers.Add("ParentName");
        csvMain.Headers.Add("FormName");
        csvMain.Headers.Add("ControlDisplayName");
        csvMain.Headers.Add("ControlToolTip");

        foreach (var item in this.map)
        {
            CsvRecord cr = new CsvRecord();
            cr.Fields.Add(item.Key.Item1);
            cr.Fields.Add(item.Key.Item2);
            cr.Fields.Add(item.Key.Item3);
            cr.Fields.Add(item.Value.Item1);
            cr.Fields.Add(item.Value.Item2);

            csvMain.Records.Add(cr);
        }

        using (CsvWriter cw = new CsvWriter())
        {
            cw.WriteCsv(csvMain, file, System.Text.Encoding.UTF8);
        }
    }
}
