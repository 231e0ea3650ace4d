/*
 * On start, runs the reader demo and then the writing demo, which builds paths for three XML files
 * (user status, puzzle and character) in the system temp folder.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using P31RestKit.UnityFramework;

public class StandAloneDemo: MonoBehaviour {

	// Use this for initialization
	void Start () {
		StandaloneReaderDemo();

		WritingDemo();
	}
	
	public void StandaloneReaderDemo()
	{
	}

	private void StandaloneUrlDemo()
	{
	}
	
	private void ShowMyDownloadedObjects( List<MyObject> myObjects )
	{
	}
	
	private void WritingDemo()
	{
		string path = System.IO.Path.GetTempPath() + @"xUserStatus.xml";
		string path1 = System.IO.Path.GetTempPath() + @"xUserPuzzle.xml";
		string path2 = System.IO.Path.GetTempPath() + @"xUserCharacter.xml";
	}
}
