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

	private Criteria criteria;

	public MultiCurrency(Criteria criteria)
	{
		this.criteria = criteria;
	}

	/// <summary>
	/// Digits in, words out, for example "1250" gives "One Thousand Two Hundread Fifty". A leading
	/// minus gives "Minus" first; text that is not a number gives an empty string.
	/// </summary>
	public string ConvertToWord(string digits)
	{
		long number;
		if (!long.TryParse(digits == null ? "" : digits.Trim(), out number))
		{
			return string.Empty;
		}
		if (number == 0)
		{
			return "Zero";
		}

		List<string> words = new List<string>();
		if (number < 0)
		{
			words.Add("Minus");
			number = -number;
		}

		List<string> groups = new List<string>();
		for (int scale = 0; number > 0 && scale < scales.Length; scale++)
		{
			int group = (int)(number % 1000);
			number /= 1000;
			if (scale == scales.Length - 1)
			{
				group += (int)number * 1000;
				number = 0;
			}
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
		words.AddRange(groups);
		return string.Join(" ", words);
	}

	/// <summary>
	/// Words for 1 to 999 (more only in the top group).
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
