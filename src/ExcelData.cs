/*
 * Stores spreadsheet rows, each a list of cell strings, in a ScriptableObject and reads one column
 * across all rows.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ExcelData : ScriptableObject {

    public List<RowData> RowDataList = new List<RowData>();

    [Serializable]
    public class RowData{
        public List<string> DataList = new List<string>();
    }

    public List<string> GetColumnDataList(int columnNo) {
        List<string> columnDataList = new List<string>();
        foreach(RowData rowData in this.RowDataList) {
            // Every row must have more than columnNo cells.
            columnDataList.Add(rowData.DataList[columnNo]);
        }
        return columnDataList;
    }

}
