// Stand-in for the app framework (Ixberex): table metadata, the tab-separated table reader, the language table and EInt.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Ixberex
{
    public delegate void DTableOnParse(byte[] fileData);

    /// <summary>A table's name (its file is Config/&lt;tableName&gt;.txt) and its parse callback.</summary>
    public class TDTableMetaData
    {
        public DTableOnParse onParse;
        public string tableName;

        public TDTableMetaData(DTableOnParse parse, string name)
        {
            onParse = parse;
            tableName = name;
        }
    }

    /// <summary>
    /// Reads UTF-8 tab-separated text: the header row holds the field names, every other non-empty
    /// row is a record. MoreFieldOnRow steps through the current row's columns and returns -1 at
    /// its end, moving on to the next row; the Read methods read the current cell.
    /// </summary>
    public class DataStreamReader
    {
        private readonly string[] m_Header;
        private readonly List<string[]> m_Rows = new List<string[]>();
        private int m_Row;
        private int m_Col = -1;

        public DataStreamReader(byte[] fileData)
        {
            string text = Encoding.UTF8.GetString(fileData);
            text = text.TrimStart('\uFEFF');
            string[] lines = text.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
            foreach (string line in lines)
            {
                if (line.Trim().Length == 0)
                {
                    continue;
                }
                string[] cells = line.Split('\t');
                if (m_Header == null)
                {
                    m_Header = cells;
                }
                else
                {
                    m_Rows.Add(cells);
                }
            }
        }

        public int GetRowCount()
        {
            return m_Rows.Count;
        }

        /// <summary>For each column, the index the class gives its header name, or -1.</summary>
        public int[] GetFieldIndex(Dictionary<string, int> fieldHead)
        {
            int[] result = new int[m_Header.Length];
            for (int i = 0; i < m_Header.Length; i++)
            {
                int index;
                result[i] = fieldHead.TryGetValue(m_Header[i].Trim(), out index) ? index : -1;
            }
            return result;
        }

        public int MoreFieldOnRow()
        {
            if (m_Row >= m_Rows.Count)
            {
                return -1;
            }
            m_Col++;
            if (m_Col < m_Header.Length)
            {
                return m_Col;
            }
            m_Row++;
            m_Col = -1;
            return -1;
        }

        public string ReadString()
        {
            string[] row = m_Rows[m_Row];
            return m_Col >= 0 && m_Col < row.Length ? row[m_Col] : string.Empty;
        }

        public int ReadInt()
        {
            int value;
            int.TryParse(ReadString().Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
            return value;
        }

        public float ReadFloat()
        {
            float value;
            float.TryParse(ReadString().Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
            return value;
        }
    }

    /// <summary>Texts by key from Config/Language.txt (header "id", "value").</summary>
    public static class TDLanguageTable
    {
        private static readonly TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "Language");
        private static readonly Dictionary<string, string> m_Texts = new Dictionary<string, string>();

        public static TDTableMetaData metaData
        {
            get { return m_MetaData; }
        }

        public static void Parse(byte[] fileData)
        {
            m_Texts.Clear();
            DataStreamReader reader = new DataStreamReader(fileData);
            Dictionary<string, int> head = new Dictionary<string, int>();
            head.Add("id", 0);
            head.Add("value", 1);
            int[] fieldIndex = reader.GetFieldIndex(head);
            int rows = reader.GetRowCount();
            for (int i = 0; i < rows; i++)
            {
                string id = null;
                string value = string.Empty;
                int col;
                while ((col = reader.MoreFieldOnRow()) != -1)
                {
                    if (fieldIndex[col] == 0)
                    {
                        id = reader.ReadString();
                    }
                    else if (fieldIndex[col] == 1)
                    {
                        value = reader.ReadString();
                    }
                }
                if (!string.IsNullOrEmpty(id))
                {
                    m_Texts[id] = value.Replace("\\n", "\n");
                }
            }
        }

        /// <summary>The key itself when it has no text.</summary>
        public static string Get(string key)
        {
            string value;
            if (key != null && m_Texts.TryGetValue(key, out value))
            {
                return value;
            }
            return key;
        }
    }

    /// <summary>An int kept as a plain int.</summary>
    public struct EInt
    {
        private int m_Value;

        public EInt(int value)
        {
            m_Value = value;
        }

        public static implicit operator EInt(int value)
        {
            return new EInt(value);
        }

        public static implicit operator int(EInt value)
        {
            return value.m_Value;
        }

        public override string ToString()
        {
            return m_Value.ToString();
        }
    }
}
