// Stand-in for the ElencySolutions CSV helper library (ElencySolutions.CsvHelper): real CSV writing; not the real library.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace ElencySolutions.CsvHelper
{
    public class CsvWriter : IDisposable
    {
        /// <summary>
        /// Writes the headers (when there are any) and then every record, one row each, with
        /// \r\n line ends. A field that holds a comma, a quote or a line break is quoted, its
        /// quotes doubled.
        /// </summary>
        public void WriteCsv(CsvFile csvFile, string filePath, Encoding encoding)
        {
            using (StreamWriter writer = new StreamWriter(filePath, false, encoding))
            {
                if (csvFile.Headers.Count > 0)
                    WriteRow(writer, csvFile.Headers);

                foreach (CsvRecord record in csvFile.Records)
                    WriteRow(writer, record.Fields);
            }
        }

        private static void WriteRow(TextWriter writer, List<string> fields)
        {
            for (int i = 0; i < fields.Count; i++)
            {
                if (i > 0)
                    writer.Write(',');

                string field = fields[i] ?? string.Empty;
                if (field.IndexOfAny(new char[] { ',', '"', '\r', '\n' }) >= 0)
                    writer.Write("\"" + field.Replace("\"", "\"\"") + "\"");
                else
                    writer.Write(field);
            }

            writer.Write("\r\n");
        }

        public void Dispose()
        {
        }
    }
}
