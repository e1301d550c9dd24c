/*
 * Attribute naming a directory and an optional file extension for inspector selection. The
 * extension is empty when the one-argument constructor is used.
 */
using UnityEngine;

public class SelectFromDirectoryAttribute : PropertyAttribute
{
	string m_directory;
	string m_extension = string.Empty;
	
	public SelectFromDirectoryAttribute(string directory)
	{
		m_directory = directory;
	}
	
	public SelectFromDirectoryAttribute(string directory, string extension)
	{
		m_directory = directory;
		m_extension = extension;
	}
	
	public string Directory { get { return m_directory; } }
	public string Extension { get { return m_extension; } }
}
