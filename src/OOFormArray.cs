using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A table read from a text resource: one row a line, cells split by tabs, no quoting (a line break
/// inside a cell is written as the two characters backslash and n). Row 0 holds the column names.
/// mData is by column: mData[column][row], with row 0 the column's name.
/// </summary>
public class OOFormArray
{
    public int mColumnCount;
    /// <summary>
    /// Rows counted with the name row 0.
    /// </summary>
    public int mRowCount;
    public string[][] mData;

    public static OOFormArray ReadFromResources(string resourcePath)
    {
        TextAsset ta = (TextAsset)Resources.Load(resourcePath, typeof(TextAsset));
        List<string[]> rows = new List<string[]>();
        string[] lines = ta.text.Split('\n');
        for (int i = 0; i != lines.Length; ++i)
        {
            string line = lines[i].TrimEnd('\r');
            // Empty lines, such as the one after the last line break, hold no row.
            if (line.Length != 0)
            {
                rows.Add(line.Split('\t'));
            }
        }

        OOFormArray form = new OOFormArray();
        form.mRowCount = rows.Count;
        form.mColumnCount = rows.Count != 0 ? rows[0].Length : 0;
        form.mData = new string[form.mColumnCount][];
        for (int c = 0; c != form.mColumnCount; ++c)
        {
            form.mData[c] = new string[form.mRowCount];
            for (int r = 0; r != form.mRowCount; ++r)
            {
                // A row shorter than the name row reads empty in the missing cells.
                form.mData[c][r] = c < rows[r].Length ? rows[r][c] : string.Empty;
            }
        }
        return form;
    }

    /// <summary>
    /// key = { column name, row }: the cell in the column whose row 0 is that name. Null when no
    /// column has the name.
    /// </summary>
    public string GetString(object[] key)
    {
        string column = (string)key[0];
        int row = (int)key[1];
        for (int c = 0; c != mColumnCount; ++c)
        {
            if (mData[c][0].Equals(column))
            {
                return mData[c][row];
            }
        }
        return null;
    }
}
