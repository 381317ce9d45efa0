/*
 * ReadRow takes lines from the UTF-8 stream and walks them character by character, using a quoted
 * flag, to fill the caller's CsvRow with cells. While inside quotes, a line end pulls in the next
 * line, so one record can span several lines. LineText keeps the raw record with those lines
 * joined by \n.
 */
using System.IO;
using System.Text;

namespace CSVHelper
{
    // Reads one CSV record at a time: cells split by commas, "quoted" cells may hold commas,
    // line breaks and doubled quotes.
    public class CsvFileReader : StreamReader
    {
        public CsvFileReader(Stream stream)
            : base(stream, Encoding.UTF8)
        {
        }

        public bool ReadRow(CsvRow row)
        {
            // The row is reused: it is cleared first, so a false return leaves it empty with
            // LineText null.
            row.Clear();
            string line = ReadLine();
            if (line == null)
            {
                row.LineText = null;
                return false;
            }

            StringBuilder text = new StringBuilder(line);
            StringBuilder cell = new StringBuilder();
            bool quoted = false;
            int pos = 0;
            while (true)
            {
                if (pos >= line.Length)
                {
                    if (quoted)
                    {
                        // An open quote at the end of the stream ends the record with whatever was
                        // read.
                        string next = ReadLine();
                        if (next != null)
                        {
                            // A line break inside quotes becomes \n in the cell whatever the file
                            // used, since ReadLine strips it.
                            cell.Append('\n');
                            text.Append('\n').Append(next);
                            line = next;
                            pos = 0;
                            continue;
                        }
                    }
                    // The last cell is always added, so an empty line yields one empty cell and a
                    // trailing comma an empty last cell.
                    row.Add(cell.ToString());
                    break;
                }

                char c = line[pos++];
                if (quoted)
                {
                    if (c == '"')
                    {
                        // Inside quotes, a doubled quote gives one literal quote: "a""b" yields
                        // a"b.
                        if (pos < line.Length && line[pos] == '"')
                        {
                            cell.Append('"');
                            ++pos;
                        }
                        else
                        {
                            quoted = false;
                        }
                    }
                    else
                    {
                        cell.Append(c);
                    }
                }
                else if (c == '"')
                {
                    // A quote opens quoting anywhere in a cell and is not kept. Text after the
                    // closing quote joins the same cell: ab"c,d"e gives one cell abc,de.
                    quoted = true;
                }
                else if (c == ',')
                {
                    row.Add(cell.ToString());
                    cell.Length = 0;
                }
                else
                {
                    cell.Append(c);
                }
            }

            row.LineText = text.ToString();
            return true;
        }
    }
}
