// Stand-in for android.database.Cursor.
using Android.Runtime;

namespace Android.Database
{
    public interface ICursor : IJavaObject
    {
        int Count { get; }

        int Position { get; }

        bool MoveToFirst();

        bool MoveToNext();

        bool MoveToPosition(int position);

        bool IsAfterLast { get; }

        int GetColumnIndex(string columnName);

        int GetColumnIndexOrThrow(string columnName);

        string GetColumnName(int columnIndex);

        string[] GetColumnNames();

        int ColumnCount { get; }

        string GetString(int columnIndex);

        int GetInt(int columnIndex);

        long GetLong(int columnIndex);

        bool IsNull(int columnIndex);

        void Close();

        bool IsClosed { get; }
    }
}
