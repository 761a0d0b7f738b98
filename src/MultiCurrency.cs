using System.Collections.Generic;

/// <summary>
/// Spells a whole number in words, one capitalised word per space, in the spelling that the
/// Sounds word-to-clip keys use ("Fourty", "Ninty", "Hundread"). No "and" is put in, and zero
/// gives "Zero".
/// </summary>
public class MultiCurrency
{
	/// <summary>
	/// Foreign groups by thousands (Thousand, Million, Billion).
	/// </summary>
	public enum Criteria
	{
		Foreign
	}

	static readonly string[] ones =
	{
		"", "One", "Two", "Three", "Four", "Five", "Six", "Seven", "Eight", "Nine", "Ten",
		"Eleven", "Twelve", "Thirteen", "Fourteen", "Fifteen", "Sixteen", "Seventeen", "Eighteen", "Nineteen"
	};

	static readonly string[] tens =
	{
		"", "", "Twenty", "Thirty", "Fourty", "Fifty", "Sixty", "Seventy", "Eighty", "Ninty"
	};

	static readonly string[] scales = { "", "Thousand", "Million", "Billion" };

	public MultiCurrency(Criteria criteria)
	{
	}

	/// <summary>
	/// The digits of an int that is not negative in, words out, for example "1250" gives "One
	/// Thousand Two Hundread Fifty".
	/// </summary>
	public string ConvertToWord(string digits)
	{
		int number = int.Parse(digits);
		if (number == 0)
		{
			return "Zero";
		}

		List<string> groups = new List<string>();
		for (int scale = 0; number > 0; scale++)
		{
			int group = number % 1000;
			number /= 1000;
			if (group > 0)
			{
				string text = GroupToWords(group);
				if (scales[scale] != "")
				{
					text += " " + scales[scale];
				}
				groups.Insert(0, text);
			}
		}
		return string.Join(" ", groups);
	}

	/// <summary>
	/// Words for 1 to 999.
	/// </summary>
	static string GroupToWords(int group)
	{
		List<string> words = new List<string>();
		if (group >= 100)
		{
			words.Add(GroupToWords(group / 100));
			words.Add("Hundread");
			group %= 100;
		}
		if (group >= 20)
		{
			words.Add(tens[group / 10]);
			group %= 10;
		}
		if (group > 0)
		{
			words.Add(ones[group]);
		}
		return string.Join(" ", words);
	}
}
