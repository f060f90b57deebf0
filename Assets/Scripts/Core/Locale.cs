// The UI's own language is English; the texts are their keys.
public class Locale
{
	public static string Text(string key)
	{
		return key;
	}

	public static string Text(DictStringType type)
	{
		// The type is ignored; placeholders are wins, losses, rate and power in that order.
		return "Win {0}  Lose {1}  Rate {2}%  Power {3}";
	}
}
