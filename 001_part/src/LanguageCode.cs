/// <summary>
/// Names the languages the game has strings for; each name is also the name of its file under Resources/Languages.
/// </summary>
public enum LanguageCode
{
	EN,
	DE,
	FR,
	IT,
	RU,
	ES
}
