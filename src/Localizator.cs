using UnityEngine;

// Перевод текстов игры на язык системы
public static class Localizator {
	// Язык, на котором показываются тексты
	public static SystemLanguage defaultLanguage = Application.systemLanguage;

	// Возвращает перевод текста из Resources/Localization/<язык>.txt, строки вида "текст=перевод"
	public static string GetString(string text) {
		TextAsset table = Resources.Load("Localization/" + defaultLanguage) as TextAsset;
		if(table == null)
			return text;
		foreach(string line in table.text.Split('\n')) {
			string[] parts = line.TrimEnd('\r').Split(new char[] {'='}, 2);
			if(parts.Length == 2 && parts[0] == text)
				return parts[1];
		}
		return text;
	}
}
