// Replacement for the IniFile plugin: own code written from the callers.
using System;
using System.IO;
using IniParser.Model;
using IniParser.Parser;

/// <summary>
/// An ini file read whole: its text as it is, and its keys parsed with ini-parser.
/// Lines that are not ini lines are skipped, so the file may carry other data too.
/// </summary>
public class IniFile
{
	private string FText = string.Empty;
	private IniData FData = new IniData();

	public void Load(string _path)
	{
		FText = File.ReadAllText(_path);
		IniDataParser _parser = new IniDataParser();
		_parser.Configuration.ThrowExceptionsOnError = false;
		_parser.Configuration.AllowDuplicateKeys = true;
		_parser.Configuration.AllowDuplicateSections = true;
		// The parser gives up on a line that is neither a section nor a key, so only those are given to it.
		string[] _lines = FText.Replace("\r", "").Split('\n');
		_lines = Array.FindAll(_lines, _line => _line.Contains("=") || (_line.Trim().StartsWith("[") && _line.Trim().EndsWith("]")));
		FData = _parser.Parse(string.Join("\n", _lines)) ?? new IniData();
	}

	public string Get_Text()
	{
		return FText;
	}

	public int GetValue_AsInt(string _section, string _key, int _default)
	{
		int _value;
		if (FData.Sections.ContainsSection(_section) && int.TryParse(FData[_section][_key], out _value)) return _value;
		return _default;
	}
}
