using UnityEngine;

/// <summary>
/// The menu texts of the chosen language, from Resources/Text/Menu_xx: line N is menu text N, and
/// "\n" in a line stands for a newline.
/// </summary>
public class TText_Datas
{
	public enum MENUTEXT {
		LevelPlay		= 13,
		OldLevelPlay	= 14,
		Exit			= 17,
	}
	private static TText_Datas FInstance = null;
	public static TText_Datas Instance {
		get
		{
			if (FInstance == null) {
				FInstance = new TText_Datas();
			}
			return FInstance;
		}
	}
	private string[] FMenu_Texts = null;

	public void Init()
	{
		string _name;
		switch (TGameData.Instance.systemLanguage) {
		case SystemLanguage.ChineseTraditional:
			_name = "Menu_zh_TW";
			break;
		case SystemLanguage.ChineseSimplified:
			_name = "Menu_zh_CN";
			break;
		default:
			_name = "Menu_en";
			break;
		}
		FMenu_Texts = Resources.Load<TextAsset>("Text/" + _name).text.Replace("\r", "").Split('\n');
	}
	public string Get_Menu_Text(int _idx)
	{
		if (FMenu_Texts == null) {
			Init();
		}
		return FMenu_Texts[_idx].Replace("\\n", "\n");
	}
	public string Get_Menu_Text(MENUTEXT _text)
	{
		return Get_Menu_Text((int)_text);
	}
}
