/*
 * Helper singleton that creates folders and loads a dialog table from XML into DataInfo, replacing
 * whatever list DataInfo held before.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class DataPaser : MonoSingleton<DataPaser>
{

    /// <summary>
    /// Joins path and dirName with a slash, creates that folder only when it does not exist yet,
    /// and returns dirName as it was passed.
    /// </summary>
    public string makeDirectory(string path, string dirName)
    {
        string dirPath = path + "/" + dirName;
        DirectoryInfo directoryInfo = new DirectoryInfo(dirPath);

        if (!directoryInfo.Exists)
        {
            directoryInfo.Create();
        }

        return dirName;
    }

 
    public void getDataXMLTable(string folder, string fileName)
    {

        string fullName = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat("DataXML/{0}/{1}", folder, fileName).ToString();

        List<DialogTable> dialogTable = XmlParser.Read<DialogTable>(fullName);
        MonoSingleton<DataInfo>.Instance.setDialogTableList(dialogTable);
    }


    
   
}
