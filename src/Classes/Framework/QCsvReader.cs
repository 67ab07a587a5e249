/*
 * Loads a CSV text asset into a table of rows keyed by the integer in each row's first column,
 * taking the first line as the column names. The typed getters look a column up by name in that
 * header and convert the matching field of a row returned by Find.
 */
using System.Collections;
using UnityEngine;

public partial class QCsvReader
{
    string[] m_rowData;
    ArrayList m_columns;
    
    public Hashtable m_table = new Hashtable();

    //
    // CSV 파일을 읽어 들인다
    //
    // Input   csvFile csv 파일 
    // Return  true: 성공 / false: 실패
    //
    public bool Load(TextAsset csvFile)
    {
        if (null == csvFile)
        {
            return false;
        }

		// Splits on newline only; the first line becomes the header and the later lines become
		// data rows.
		m_rowData = csvFile.text.Split("\n"[0]);

        if (false == ReadColumn(ref m_rowData))
        {
            return false;
        }

        for (int i = 1;i < m_rowData.Length;i++)
        {
            ArrayList fieldList = SplitCsvLine(m_rowData[i]);
            if (0 < fieldList.Count)
            {
                try
				{
					// A non-numeric key throws FormatException, and a key already in the table,
					// including one from an earlier Load on this reader, makes Add throw. The
					// asset name is logged before the exception is rethrown.
					int KeyValue = System.Convert.ToInt32((string)fieldList[0]);
					m_table.Add(KeyValue, fieldList);
				}
				catch(System.Exception e)
				{
					Debug.LogError(csvFile.name);
					throw e;
				}
            }
        }

        return true;
    }

    //
    // Key 값(0번째 열) 으로 Search
    //
    // Input   int key
    // Return  첫 째 열에 해당하는 Row 데이터
    public ArrayList Find(int key)
    {
        // Returns null when no row has the key.
        return (ArrayList)m_table[key];
    }

    public int FindColumn(string columnName)
    {
        return m_columns.IndexOf(columnName);
    }

    public int GetCount()
    {
        if (m_table == null)
            return 0;

        return m_table.Count;
    }

    bool ReadColumn(ref string[] rowData)
    {
        if (rowData.Length <= 0)
        {
            return false;
        }
        
        m_columns = SplitCsvLine(rowData[0]);

        if (m_columns.Count <= 0)
        {
            return false;
        }



        string firstData = (string)m_columns[0];
        char[] chars = firstData.ToCharArray();
        
        int i = 0;
        for (i = 0; i < chars.Length; i++)
        {
            if (char.IsLetter(chars[i]))
                break;
        }
        m_columns[0] = firstData.Remove(0, i);

		return true;
    }

    public int GetDataByInt(ArrayList arrayData, string nameColumn)
    {
        int index = FindColumn(nameColumn);
        if ( index == -1 )
            return 0;

        if (arrayData.Count <= index)
            return 0;

        // A missing column or a short row yields 0, but a field that is present and non-numeric
        // throws FormatException.
        return System.Convert.ToInt32((string)arrayData[index]);
    }

    public float GetDataByFloat(ArrayList arrayData, string nameColumn)
    {
        int index = FindColumn(nameColumn);
        if ( index == -1 )
            return 0;
        
        if (arrayData.Count <= index)
            return 0;
        // Parsed with the current culture's number format.
        return (float)System.Convert.ToDouble((string)arrayData[index]);
    }

    public string GetDataByString(ArrayList arrayData, string nameColumn)
    {
        int index = FindColumn(nameColumn);
        if ( index == -1 )
            return string.Empty;

        if (arrayData.Count <= index)
            return string.Empty;
        return (string)arrayData[index];
    }
}
