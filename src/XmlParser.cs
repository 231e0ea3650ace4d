using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Xml.Linq;

/// <summary>
/// Reads a table from an XML TextAsset under Resources: each child of the root element is one row,
/// and each child of a row sets the property of T with the same name.
/// </summary>
public class XmlParser
{
	public static List<T> Read<T>(string path) where T : new()
	{
		TextAsset textAsset = Resources.Load<TextAsset>(path);
		XDocument document = XDocument.Parse(textAsset.text);

		List<T> rows = new List<T>();
		foreach (XElement rowElement in document.Root.Elements())
		{
			T row = new T();
			foreach (XElement field in rowElement.Elements())
			{
				PropertyInfo property = typeof(T).GetProperty(field.Name.LocalName);
				if (property == null || !property.CanWrite)
					continue;

				property.SetValue(row, Convert.ChangeType(field.Value, property.PropertyType, CultureInfo.InvariantCulture), null);
			}
			rows.Add(row);
		}

		return rows;
	}
}
