/*
 * Searches the active editor session's level for a plain-text or regular-expression query and
 * lists each matching property name or value beside its path. A click on the search button, or
 * Return in the query box, checks the query, calls the session to save and serialize, converts the
 * level to a JSON tree and walks it recursively with a matcher picked from the two check boxes.
 * Each row holds a path and the matched text. The context menu copies the path of the single
 * selected row, and sortColumn is shared with the column-click handler.
 */
using PlazSharp.Serialization;
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

public sealed partial class SearchForm : Form
{
    /// <summary>
    /// Column last sorted by the column-click handler: clicking it again flips the order, while
    /// clicking another column starts ascending.
    /// </summary>
    private int sortColumn;
    private EditorContext context;

	public SearchForm(EditorContext context)
	{
		this.InitializeComponent();
		this.context = context;
		// The list is still empty here, so the label shows a count of zero.
		this.resultCountLabel.Text = string.Format(ObfuscatedStrings.DecodeString(959981135), this.resultsListView.Items.Count);
	}
	
	protected override void Dispose(bool disposing)
	{
		if (disposing && this.components != null)
		{
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}
	
	private EditorSession GetSession()
	{
		return this.context.GetActiveSession();
	}
	
	private void SearchButton_Click(object sender, EventArgs args)
	{
		// With no active session or an empty query the click does nothing, so the previous rows
		// and count stay.
		if (this.GetSession() != null)
		{
			string query = this.searchTextBox.Text;
			if (!string.IsNullOrEmpty(query))
			{
				// A regular expression that does not parse is reported before anything is searched,
				// so the results list stays as it was.
				if (this.regexCheckBox.Checked)
				{
					try
					{
						new Regex(query);
					}
					catch (ArgumentException exception)
					{
						MessageBox.Show(this, exception.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
						return;
					}
				}
				// The search runs on a JSON snapshot taken after these two calls, so later edits
				// appear only on the next search.
				this.GetSession().SaveToLevel();
				this.GetSession().OnSerialize();
                Func<string, string, bool> matcher;
				// Each matcher takes (text, pattern). The check boxes give four combinations, and
				// only the regex ones treat the query as a pattern.
				if (this.regexCheckBox.Checked && this.caseSensitiveCheckBox.Checked)
				{
					matcher = ((string text, string pattern) => Regex.IsMatch(text, pattern));
				}
				else if (this.regexCheckBox.Checked)
				{
					matcher = ((string text, string pattern) => Regex.IsMatch(text, pattern, RegexOptions.IgnoreCase));
				}
				else if (this.caseSensitiveCheckBox.Checked)
				{
					matcher = ((string text, string pattern) => text.Contains(pattern));
				}
				else
				{
					matcher = ((string text, string pattern) => Yargis.Extensions.ContainsIgnoreCase(text, pattern));
				}
				IEnumerable<string[]> results = SearchForm.Search(query, JSON.SerializeToJObject(this.GetSession().Level, false), matcher);
				this.resultsListView.BeginUpdate();
				this.resultsListView.Items.Clear();
				foreach (string[] row in results)
				{
					this.resultsListView.Items.Add(new ListViewItem(row));
				}
				this.resultsListView.EndUpdate();
				this.resultCountLabel.Text = string.Format(ObfuscatedStrings.DecodeString(959981135), this.resultsListView.Items.Count);
			}
		}
	}
	
	private void SearchTextBox_KeyDown(object sender, KeyEventArgs args)
	{
		if (args.KeyCode == Keys.Return)
		{
			this.SearchButton_Click(sender, EventArgs.Empty);
		}
	}
	
	private static IEnumerable<string[]> Search(string query, JToken root, Func<string, string, bool> matcher)
	{
		return SearchForm.SearchToken(query, string.Empty, matcher, root);
	}
	
	/// <summary>
	/// Yields rows lazily, depth first in document order, and extends the path at each level.
	/// </summary>
	private static IEnumerable<string[]> SearchToken(string query, string path, Func<string, string, bool> matcher, JToken token)
	{
        string[] match;
        if (token is JProperty property)
        {
            // This branch is reached only when the starting token is itself a property. Object
            // members go through the JObject branch, which builds paths the same way.
            if (path == string.Empty)
            {
                path = property.Name;
            }
            else
            {
                path = path + ObfuscatedStrings.DecodeString(960030867) + property.Name;
            }
            // The walk still descends after a name match, so a property whose name and nested
            // value both match yields two rows.
            if (matcher(property.Name, query))
            {
                match = new string[2];
                match[0] = path;
                match[1] = string.Format(ObfuscatedStrings.DecodeString(959981158), property.Name);
                yield return match;
            }
            foreach (string[] row in SearchForm.SearchToken(query, path, matcher, property.Value))
            {
                yield return row;
            }
            yield break;
        }

        if (token is JValue jvalue)
        {
			// Leaf values are compared by their display string, which also fills the row's second
			// column.
			string value = ObjectExtensions.ToDisplayString(jvalue.Value);
			if (matcher(value, query))
			{
				match = new string[2];
				match[0] = path;
				match[1] = value;
				yield return match;
			}
            yield break;
        }

        if (token is JArray jarray)
        {
			for (int i = 0; i < jarray.Count; i++)
			{
				// For root {"a":[{"b":1}]} and query "b", "a" gives path "a", item 0 appends its
				// index between the two delimiter strings, and key "b" adds the separator and "b"
				// to produce the only row.
				string itemPath = path;
				if (itemPath == string.Empty)
				{
					itemPath = string.Concat(ObfuscatedStrings.DecodeString(959981183), i, ObfuscatedStrings.DecodeString(959981127));
				}
				else
				{
					itemPath = string.Concat(itemPath, ObfuscatedStrings.DecodeString(959981183), i, ObfuscatedStrings.DecodeString(959981127));
				}
				foreach (string[] row in SearchForm.SearchToken(query, itemPath, matcher, jarray[i]))
				{
					yield return row;
				}
			}
            yield break;
        }

        if (token is JObject jobject)
        {
			foreach (KeyValuePair<string, JToken> keyValuePair in jobject)
			{
				string propertyPath = path;
				if (propertyPath == string.Empty)
				{
					propertyPath = keyValuePair.Key;
				}
				else
				{
					propertyPath = propertyPath + ObfuscatedStrings.DecodeString(960030867) + keyValuePair.Key;
				}
				if (matcher(keyValuePair.Key, query))
				{
					match = new string[2];
					match[0] = propertyPath;
					match[1] = string.Format(ObfuscatedStrings.DecodeString(959981158), keyValuePair.Key);
					yield return match;
				}
				foreach (string[] row in SearchForm.SearchToken(query, propertyPath, matcher, keyValuePair.Value))
				{
					yield return row;
				}
			}
            yield break;
        }
        // Any other token kind yields no rows.
        yield break;
    }
	
	private void CopyPathMenuItem_Click(object sender, EventArgs args)
	{
		// Copies the first column, the path. This repeats the guard the menu-opening handler
		// applies.
		if (this.resultsListView.SelectedItems.Count == 1)
		{
			string text = this.resultsListView.SelectedItems[0].Text;
			Clipboard.SetText(text);
		}
	}
	
	private void ResultsContextMenu_Opening(object sender, CancelEventArgs args)
	{
		// Cancelling keeps the menu closed unless exactly one row is selected.
		if (this.resultsListView.SelectedItems.Count != 1)
		{
			args.Cancel = true;
		}
	}
}
