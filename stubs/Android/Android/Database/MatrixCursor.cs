// Stand-in for android.database.MatrixCursor (rows kept in memory).
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Android.Database
{
    public class MatrixCursor : Java.Lang.Object, ICursor
    {
        private readonly string[] _columns;
        private readonly List<object[]> _rows = new List<object[]>();
        private int _position = -1;

        public MatrixCursor(string[] columnNames)
        {
            _columns = columnNames;
        }

        public MatrixCursor(string[] columnNames, int initialCapacity)
            : this(columnNames)
        {
        }

        public void AddRow(Java.Lang.Object[] columnValues)
        {
            AddRow((object[])columnValues);
        }

        public void AddRow(object[] columnValues)
        {
            if (columnValues.Length != _columns.Length) throw new Java.Lang.IllegalArgumentException("columnNames.length = " + _columns.Length + ", columnValues.length = " + columnValues.Length);
            _rows.Add(columnValues);
        }

        public void AddRow(IEnumerable<Java.Lang.Object> columnValues)
        {
            AddRow(new List<Java.Lang.Object>(columnValues).ToArray());
        }

        public int Count { get { return _rows.Count; } }

        public int Position { get { return _position; } }

        public bool MoveToFirst() { return MoveToPosition(0); }

        public bool MoveToNext() { return MoveToPosition(_position + 1); }

        public bool MoveToPosition(int position)
        {
            _position = Math.Max(-1, Math.Min(position, _rows.Count));
            return _position >= 0 && _position < _rows.Count;
        }

        public bool IsAfterLast { get { return _position >= _rows.Count; } }

        public int GetColumnIndex(string columnName) { return Array.IndexOf(_columns, columnName); }

        public int GetColumnIndexOrThrow(string columnName)
        {
            int index = GetColumnIndex(columnName);
            if (index < 0) throw new Java.Lang.IllegalArgumentException("column '" + columnName + "' does not exist");
            return index;
        }

        public string GetColumnName(int columnIndex) { return _columns[columnIndex]; }

        public string[] GetColumnNames() { return _columns; }

        public int ColumnCount { get { return _columns.Length; } }

        private object Value(int column)
        {
            if (_position < 0 || _position >= _rows.Count) throw new Java.Lang.IllegalStateException("cursor index out of bounds " + _position);
            return _rows[_position][column];
        }

        public string GetString(int columnIndex) { return Value(columnIndex)?.ToString(); }

        public int GetInt(int columnIndex) { return Convert.ToInt32(Unwrap(Value(columnIndex)), CultureInfo.InvariantCulture); }

        public long GetLong(int columnIndex) { return Convert.ToInt64(Unwrap(Value(columnIndex)), CultureInfo.InvariantCulture); }

        public bool IsNull(int columnIndex) { return Value(columnIndex) == null; }

        private static object Unwrap(object value)
        {
            switch (value)
            {
                case Java.Lang.Integer i: return i.IntValue();
                case Java.Lang.Long l: return l.LongValue();
                case Java.Lang.String s: return s.ToString();
                default: return value ?? 0;
            }
        }

        public void Close() { IsClosed = true; }

        public bool IsClosed { get; private set; }
    }
}
