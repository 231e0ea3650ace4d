/*
 * Holds the dialog table rows in a singleton; the parser replaces the whole list, and readers get
 * that same list object back.
 */
using UnityEngine;
using System.Collections.Generic;

public class DataInfo : MonoSingleton<DataInfo>
{


    private List<DialogTable> dialogTableList = new List<DialogTable>();

    public void setDialogTableList(List<DialogTable> dialogTableList)
    {
        this.dialogTableList = dialogTableList;
    }

    public List<DialogTable> getDialogTableList()
    {
        return dialogTableList;
    }
}
