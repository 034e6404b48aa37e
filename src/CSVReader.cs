using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A data table read from Resources/config/&lt;table&gt;.csv: the first line names the columns, the
/// first column is the row id. Fields split on commas outside double quotes and keep their text
/// as written, quotes included. A missing row or column reads as "" (or 0).
/// </summary>
public class CSVReader
{
    public List<string> Ids = new List<string>();

    private Dictionary<string, int> m_columns = new Dictionary<string, int>();
    private Dictionary<string, List<string>> m_rows = new Dictionary<string, List<string>>();

    protected CSVReader(string table)
    {
        TextAsset asset = Resources.Load("config/" + table) as TextAsset;
        string[] lines = asset.text.Replace("\r", string.Empty).Split('\n');
        List<string> head = SplitLine(lines[0]);
        for (int i = 0; i < head.Count; i++)
        {
            m_columns[head[i]] = i;
        }
        for (int i = 1; i < lines.Length; i++)
        {
            if (lines[i].Length == 0)
            {
                continue;
            }
            List<string> fields = SplitLine(lines[i]);
            Ids.Add(fields[0]);
            m_rows[fields[0]] = fields;
        }
    }

    public string get(int id, string col)
    {
        return getById(id.ToString(), col);
    }

    public string getById(string id, string col)
    {
        List<string> row;
        int index;
        if (m_rows.TryGetValue(id, out row) && m_columns.TryGetValue(col, out index) && index < row.Count)
        {
            return row[index];
        }
        return string.Empty;
    }

    public int getIntById(string id, string col)
    {
        int value;
        int.TryParse(getById(id, col), out value);
        return value;
    }

    private static List<string> SplitLine(string line)
    {
        List<string> fields = new List<string>();
        bool quoted = false;
        int start = 0;
        for (int i = 0; i < line.Length; i++)
        {
            if (line[i] == '"')
            {
                quoted = !quoted;
            }
            else if (line[i] == ',' && !quoted)
            {
                fields.Add(line.Substring(start, i - start));
                start = i + 1;
            }
        }
        fields.Add(line.Substring(start));
        return fields;
    }
}
