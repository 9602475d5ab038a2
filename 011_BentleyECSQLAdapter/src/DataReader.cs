using System;
using System.Data.Common;

namespace Bentley.EC.SQLAdapter
{
    /// <summary>
    /// Rows of one statement. Closing it gives its connection back to the adapter's pool.
    /// </summary>
    public class DataReader : IDisposable
    {
        private readonly SQLAdapter _adapter;
        private readonly DbDataReader _reader;
        private bool _closed;

        internal DataReader(SQLAdapter adapter, DbDataReader reader)
        {
            _adapter = adapter;
            _reader = reader;
        }

        public bool Read()
        {
            return _reader.Read();
        }

        public int FieldCount
        {
            get { return _reader.FieldCount; }
        }

        public object this[int index]
        {
            get { return _reader[index]; }
        }

        public object this[string name]
        {
            get { return _reader[name]; }
        }

        public object GetValue(int index)
        {
            return _reader.GetValue(index);
        }

        public string GetName(int index)
        {
            return _reader.GetName(index);
        }

        public bool IsDBNull(int index)
        {
            return _reader.IsDBNull(index);
        }

        public void Close()
        {
            if (_closed)
                return;
            _closed = true;
            _reader.Close();
            _adapter.FreeConnection(this);
        }

        public void Dispose()
        {
            Close();
        }
    }

    /// <summary>
    /// Replaces the positional '?' markers of a statement, outside quoted text, by named ones.
    /// </summary>
    internal class CommandParametersReplacer
    {
        /// <summary>
        /// "a = ? AND b = '?'" with prefix "@p" gives "a = @p1 AND b = '?'".
        /// </summary>
        internal string ReplaceParameters(string sqlStatement, string prefix)
        {
            System.Text.StringBuilder result = new System.Text.StringBuilder();
            char quote = '\0';
            int number = 0;
            foreach (char c in sqlStatement)
            {
                if (quote != '\0')
                {
                    if (c == quote)
                        quote = '\0';
                    result.Append(c);
                }
                else if (c == '\'' || c == '"')
                {
                    quote = c;
                    result.Append(c);
                }
                else if (c == '?')
                {
                    result.Append(prefix).Append(++number);
                }
                else
                {
                    result.Append(c);
                }
            }
            return result.ToString();
        }
    }
}
