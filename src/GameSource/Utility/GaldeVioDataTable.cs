using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

// csv 파일을 읽어서 object 에 해당 줄의 정보를 담는다.
// Key 는 첫번째 값이 무조건 int 형이라는 가정하에 사용한다.
public class DataTableType : Dictionary<int, object>
{
}

public partial class GaldeVioDataTable
{
    /// <summary>
    /// Set by ReadColumn from the first line; FindColumn throws on null if no load has read the
    /// titles.
    /// </summary>
    ArrayList m_colunmTitle;
    public DataTableType dicData = new DataTableType();

    /// <summary>
    /// ctor
    /// </summary>
    /// <param name="csvFile"></param>
    public GaldeVioDataTable(GAME_DATA_TYPE eType , string csvFile )
    {
        // The bool from Load is discarded, so a failed load leaves dicData empty or holding only
        // the rows added before the failure.
        Load( eType , csvFile );
    }

    /// <summary>
    /// Load the csv file
    /// </summary>
    /// <param name="csvFile"></param>
    public bool Load(GAME_DATA_TYPE eType, string csvFile )
    {
        // separate lines
        if ( csvFile == null )
            return false;

        // Splitting only on '\n' leaves a trailing '\r' on each line when the text uses CRLF line
        // ends.
        string[] aData = csvFile.Split( '\n');

        // 칼럼 data
        if ( ReadColumn( ref aData ) == false )
        {
            return false;
        }

        try
        {
            for (int i = 1; i < aData.Length; ++i)
            {
                ArrayList list = SplitCsvLine(aData[i]);

                // 비어 있는 데이터는 skip 한다.
                if (list.Count <= 0)
                    continue;
                
                // 첫번째 칼럼은 key 값이다.
                int nKey;
                // A first cell that does not parse as an int, such as "abc", is logged with its
                // line index and the row is skipped.
                if (!int.TryParse(System.Convert.ToString(list[0]), out nKey))
                {
                    Debug.LogError(string.Format("Can't convert key [{2}] to int at line {1} in {0}", eType, i, list[0]));
                    continue;
                }
                // The first row with a given key wins; later rows with the same key only log a
                // warning.
                if (dicData.ContainsKey(nKey))
                {
                    Debug.LogWarning(string.Format("already hash key index({1}) {0}" , eType.ToString() , nKey ));
                    continue;
                }    

                // A conversion failure or any other exception drops just this row. A missing
                // column ends the whole load with false, keeping the rows already added.
                try
                {
                    // GaldeVioDataMgr 의 CreateTable 함수를 호출하면서 
                    // CreateTable 에서 각 feild 의 key, value 를 재설정 해 준다.   
                    dicData.Add(nKey, GaldeVioDataMgr.CreateTable(eType, this, list));
                }
                catch ( NotConvertTableData ex )
                {
                    Debug.LogError(string.Format("Can't convert [{2}] to {3} at line {1} in {0}.{4}" , eType , i , ex.m_cellvalue , ex.m_typename , ex.m_columnname ));
                }
                catch (NotExistColumn ex)
                {
                    Debug.LogError(string.Format("Doesn't exist column [{1}] in :{0}" , eType , ex.m_columnname));
                    return false;
                }
                catch ( Exception  ex  )
                {
                    Debug.LogError(string.Format("Error on CreateTable(<{0}>) at line {1}: {2}", eType , i , ex ));
                }
            }
        }
        catch (Exception e)
        {
            // Catches exceptions raised outside the per-row handler, such as while splitting a
            // line; this ends the loop, and Load still returns true.
            Debug.LogError(string.Format("Error on Load(<{0}>): {1}", eType, e));
        }


        // Only null text, an empty title row or a missing column give false. Skipped rows or a
        // loop stopped early still count as success.
        return true;
    }

    /// <summary>
    /// Thrown by GetDataByInt and GetDataByFloat when a cell cannot be converted; Load logs the
    /// column, type name and value and skips the row.
    /// </summary>
    public class NotConvertTableData : Exception
    {
        public string m_columnname;
        public string m_typename;
        public string m_cellvalue;

        public NotConvertTableData(string columnname , string typename , string value)
        {
            m_columnname = columnname;
            m_typename = typename;
            m_cellvalue = value;
        }
    }

    /// <summary>
    /// Only GetDataByInt throws this for an unknown column; the float and string getters return
    /// defaults instead, and Load treats it as fatal.
    /// </summary>
    public class NotExistColumn : Exception
    {
        public string m_columnname;
        public NotExistColumn(string columnname)
        {
            m_columnname = columnname;
        }
    }

    void RemoveCodeTag()
    {
        // Drops every character before the first letter of the first title: "#id" becomes "id",
        // "1st" becomes "st", and a title with no letters becomes empty.
        string strFirst = m_colunmTitle[0] as string;
        char[] chArr = strFirst.ToCharArray();
        int i = 0;
        for (i = 0; i < chArr.Length; ++i)
        {
            if (char.IsLetter(chArr[i]))
                break;
        }

        m_colunmTitle[0] = strFirst.Remove(0, i);
    }

    /// <summary>
    /// read column string
    /// </summary>
    /// <param name="rowData"></param>
    /// <returns></returns>
    bool ReadColumn(ref string[] rowData)
    {
        // string.Split always returns at least one element, so this guard matters only for an
        // array passed in empty.
        if (rowData.Length <= 0)
            return false;

        m_colunmTitle = SplitCsvLine(rowData[0]);
        if (m_colunmTitle.Count <= 0)
            return false;

        RemoveCodeTag();

        return true;
    }

    /// <summary>
    /// Find Column Index
    /// </summary>
    /// <param name="columnName"></param>
    /// <returns></returns>
    public int FindColumn(string columnName)
    {
        // ArrayList.IndexOf compares with Equals, so a match is exact and case-sensitive, the
        // first duplicate title wins, and -1 means absent.
        return m_colunmTitle.IndexOf(columnName);
    }

    /// <summary>
    /// Find key
    /// </summary>
    /// <param name="key">key index</param>
    public object FindData(int key)
    {
        // Returns null for an unknown key; callers cast the object to the row type CreateTable
        // produced.
        if (dicData.ContainsKey(key))
            return dicData[key];

        return null;
    }

    public int GetCount()
    {
        return dicData.Count;
    }

    public object GetHashTable()
    {
        return dicData;
    }

    public int GetDataByInt( ArrayList arrayData , string nameColumn )
    {
        int nIndex = FindColumn(nameColumn);
        if (nIndex == -1)
        {
            throw new NotExistColumn(nameColumn);
        }

        // A row with fewer cells than the column index reads as 0 rather than failing.
        if (arrayData.Count <= nIndex)
            return 0;
        
        int nReturn = 0;
        try
        {
            // Convert.ToInt32 uses the current culture. Text such as "1.5" or "" throws
            // FormatException, which becomes NotConvertTableData, while an out-of-range value
            // throws OverflowException and reaches Load's general handler.
            nReturn = System.Convert.ToInt32((string)arrayData[nIndex]);
        }
        catch (FormatException e)
        {
            throw new NotConvertTableData(nameColumn, "int" , arrayData[nIndex].ToString());
        }
        return nReturn;
    }

    public float GetDataByFloat(ArrayList arrayData, string nameColumn)
    {
        int nIndex = FindColumn(nameColumn);
        if (nIndex == -1)
        {
            // Unlike GetDataByInt, an unknown column yields 0 without any error.
            return 0;
        }

        if (arrayData.Count <= nIndex)
            return 0;

        float fReturn = 0f;
        try
        {
            // Parsed as double with the current culture and then narrowed, so whether "1,5" or
            // "1.5" parses depends on the device locale.
            fReturn = (float)System.Convert.ToDouble((string)arrayData[nIndex]);
        }
        catch (FormatException e)
        {
            throw new NotConvertTableData(nameColumn, "float", arrayData[nIndex].ToString());
        }
        return fReturn;
    }

    public string GetDataByString(ArrayList arrayData, string nameColumn)
    {
        int nIndex = FindColumn(nameColumn);
        if ( nIndex == -1 )
        {
            // An unknown column or a short row both give string.Empty; otherwise the cell is
            // returned as stored.
            return string.Empty;
        }

        if (arrayData.Count <= nIndex)
            return string.Empty;

        string strReturn = string.Empty;
        try
        {
            strReturn = (string)arrayData[nIndex];
        }
        catch (FormatException e)
        {
            throw new NotConvertTableData(nameColumn, "string", arrayData[nIndex].ToString());
        }
        return strReturn;
    }
}

public class GaldeVioDataTableByText : MonoBehaviour 
{
	
}
