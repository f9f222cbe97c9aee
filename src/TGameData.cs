using UnityEngine;

public class TGameData
{
	private static TGameData FInstance = null;
	public static TGameData Instance {
		get
		{
			if (FInstance == null) {
				FInstance = new TGameData();
			}
			return FInstance;
		}
	}
	// Kept in PlayerPrefs; the device's language until one is chosen.
	public SystemLanguage systemLanguage {
		get
		{
			return (SystemLanguage)PlayerPrefs.GetInt("SystemLanguage", (int)Application.systemLanguage);
		}
		set
		{
			PlayerPrefs.SetInt("SystemLanguage", (int)value);
			PlayerPrefs.Save();
		}
	}
}
