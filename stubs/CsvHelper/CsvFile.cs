// Stand-in for the ElencySolutions CSV helper library (ElencySolutions.CsvHelper): real CSV parsing; not the real library.
using System.Collections.Generic;
using System.Text;

namespace ElencySolutions.CsvHelper
{
    /// <summary>
    /// A CSV document: an optional header row and the data records after it.
    /// </summary>
    public class CsvFile
    {
        private readonly List<string> headers = new List<string>();
        private readonly CsvRecords records = new CsvRecords();

        public List<string> Headers
        {
            get { return this.headers; }
        }

        /// <summary>
        /// The data records; the header row is not one of them.
        /// </summary>
        public CsvRecords Records
        {
            get { return this.records; }
        }

        public int RecordCount
        {
            get { return this.records.Count; }
        }

        public CsvRecord this[int recordIndex]
        {
            get { return this.records[recordIndex]; }
        }

        public string this[int recordIndex, int fieldIndex]
        {
            get { return this.records[recordIndex].Fields[fieldIndex]; }
        }

        /// <summary>
        /// Replaces the headers and records with those read from the CSV text. The text is already
        /// decoded, so the encoding is not needed to read it. With trimColumns, unquoted fields lose
        /// their leading and trailing white space; quoted fields are kept as written.
        /// </summary>
        public void Populate(bool hasHeaderRow, string csvContent, Encoding encoding, bool trimColumns)
        {
            this.headers.Clear();
            this.records.Clear();

            bool first = true;
            foreach (List<string> row in CsvParser.Parse(csvContent ?? string.Empty, trimColumns))
            {
                if (first && hasHeaderRow)
                {
                    this.headers.AddRange(row);
                }
                else
                {
                    CsvRecord record = new CsvRecord();
                    record.Fields.AddRange(row);
                    this.records.Add(record);
                }

                first = false;
            }
        }
    }

    public class CsvRecord
    {
        private readonly List<string> fields = new List<string>();

        public List<string> Fields
        {
            get { return this.fields; }
        }

        public int FieldCount
        {
            get { return this.fields.Count; }
        }
    }

    public class CsvRecords : List<CsvRecord>
    {
    }

    internal static class CsvParser
    {
        /// <summary>
        /// Splits CSV text into rows of fields. A quoted field may hold commas, line breaks and
        /// doubled quotes; empty lines are skipped; \r\n, \n and \r all end a row.
        /// </summary>
        internal static IEnumerable<List<string>> Parse(string text, bool trim)
        {
            int pos = 0;
            int length = text.Length;

            while (pos < length)
            {
                // An empty line is no record.
                if (text[pos] == '\r' || text[pos] == '\n')
                {
                    pos = SkipLineBreak(text, pos);
                    continue;
                }

                List<string> row = new List<string>();
                bool endOfRow = false;
                while (!endOfRow)
                {
                    StringBuilder field = new StringBuilder();
                    int start = pos;
                    while (pos < length && (text[pos] == ' ' || text[pos] == '\t'))
                        pos++;

                    if (pos < length && text[pos] == '"')
                    {
                        // Quoted field: read to the closing quote; a doubled quote is one quote.
                        pos++;
                        while (pos < length)
                        {
                            if (text[pos] == '"')
                            {
                                if (pos + 1 < length && text[pos + 1] == '"')
                                {
                                    field.Append('"');
                                    pos += 2;
                                    continue;
                                }

                                pos++;
                                break;
                            }

                            field.Append(text[pos]);
                            pos++;
                        }

                        // Anything between the closing quote and the separator is kept, except
                        // white space when trimming.
                        int restStart = pos;
                        while (pos < length && text[pos] != ',' && text[pos] != '\r' && text[pos] != '\n')
                            pos++;
                        string rest = text.Substring(restStart, pos - restStart);
                        field.Append(trim ? rest.Trim() : rest);
                        row.Add(field.ToString());
                    }
                    else
                    {
                        pos = start;
                        while (pos < length && text[pos] != ',' && text[pos] != '\r' && text[pos] != '\n')
                            pos++;
                        string value = text.Substring(start, pos - start);
                        row.Add(trim ? value.Trim() : value);
                    }

                    if (pos < length && text[pos] == ',')
                    {
                        pos++;
                    }
                    else
                    {
                        if (pos < length)
                            pos = SkipLineBreak(text, pos);
                        endOfRow = true;
                    }
                }

                yield return row;
            }
        }

        private static int SkipLineBreak(string text, int pos)
        {
            if (text[pos] == '\r' && pos + 1 < text.Length && text[pos + 1] == '\n')
                return pos + 2;
            return pos + 1;
        }
    }
}
