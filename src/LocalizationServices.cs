/*
 * Loads key=value string tables from text resources into a dictionary on the first lookup and
 * serves later lookups from it. The registration classes plug the service into the service
 * locator, and one of them can replace the resource paths on the created service.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

public class LocalizationServiceRegistration : GenericMBServiceRegistration<LocalizationService>
{
	
}

public class StringFilesLocalizationService : MonoBehaviour, LocalizationService 
{
	private bool m_init = false;

	private Dictionary<string, string> m_strings;
	
	private string[] m_stringFileResourcePaths = new string[] { 
		"Localization/Strings" };
	
	public string[] StringFileResourcePaths 
	{
		get { return m_stringFileResourcePaths; }
		set { m_stringFileResourcePaths = value; }
	}
	
	public string GetString(string tag)
	{
		// Loading happens on the first lookup, so path changes made after that have no effect.
		Init();

		string val = null;
		// Unknown tags yield null rather than throwing.
		m_strings.TryGetValue(tag, out val);
		
		return val;
	}
	
	private void Init()
	{
		if (!m_init)
		{
			Dictionary<string, string> strings = new Dictionary<string, string>();
			// Files load in order into one dictionary, so a key repeated in a later file overrides
			// the earlier value.
			foreach (string resPath in m_stringFileResourcePaths)
			{
				Debug.Log("[" + Time.time + "] " + GetType() + "::Init loading strings from resource path '" + resPath + "'...");
				
				TextAsset ta = Resources.Load(resPath) as TextAsset;
				LoadStrings(new StringReader(ta.text), strings);
			}
			
			m_strings = strings;
			
			m_init = true;
		}
	}
	
	private void LoadStrings(TextReader reader, Dictionary<string, string> strings)
	{
		string line = null;
		while ((line = reader.ReadLine()) != null)
		{
			AddString(line, strings);
		}
	}
	
	private void AddString(string line, Dictionary<string, string> strings)
	{
		// Only the first '=' splits the line, so the value may itself contain '='. Lines without
		// any '=', such as blank lines, are skipped.
		int ix = line.IndexOf('=');
		if (ix == -1 || ix == line.Length)
		{
			return;
		}
		
		// For example, the line "greeting" = "Hello\nthere"; gives the key greeting and a value of
		// Hello, a newline, and there.
		string key = Strip(line.Substring(0, ix));
		string val = Strip(line.Substring(ix + 1));
		
		if (key == null || val == null)
		{
			Debug.Log("Bad line in strings file: '" + line + "'");
			return;
		}
		
		val = Decode(val);
		
		strings[key] = val;
	}
	
	private string Strip(string s)
	{
		s = s.Trim();
		
		// skip initial "
		if (s.StartsWith("\""))
		{
			s = s.Substring(1);
		}		
		
		// The semicolon is removed before the closing quote, which matches lines that end in a
		// quote followed by a semicolon.
		if (s.EndsWith(";"))
		{
			s = s.Substring(0, s.Length -1);
		}
		// skip ending "
		if (s.EndsWith("\""))
		{
			s = s.Substring(0, s.Length - 1);
		}
		
		return s;
	}
	
	private string Decode(string s)
	{
		// Only the two-character escape backslash-n is decoded; other escapes stay literal.
		return s.Replace("\\n", "\n");
	}
}

public class StringFilesLocalizationServiceRegistration : FactoryServiceRegistration<LocalizationService, StringFilesLocalizationService>
{
	private string[] m_stringFileResourcePaths = null;
	
	public StringFilesLocalizationServiceRegistration SetStringFileResourcePaths(string[] s)
	{
		m_stringFileResourcePaths = s;
		return this;
	}
	
	protected override object ConfigureService(object service)
	{
		// Without configured paths the service keeps its default single path.
		if (m_stringFileResourcePaths != null)
		{
			(service as StringFilesLocalizationService).StringFileResourcePaths = m_stringFileResourcePaths;			
		}
		
		return service;
	}
}
