/*
 * Groups a whole-number string into threes with spaces, so "-1234567" becomes "-1 234 567";
 * anything other than an optional minus followed by digits comes back unchanged.
 */
using UnityEngine;

public static class StringCpExtensions
{
	public static string GetSpaceToCPAmount(this string amount)
	{
		if (string.IsNullOrEmpty(amount))
		{
			return amount;
		}
		int start = amount[0] == '-' ? 1 : 0;
		for (int i = start; i < amount.Length; i++)
		{
			if (!char.IsDigit(amount[i]))
			{
				return amount;
			}
		}
		string result = amount;
		for (int i = amount.Length - 3; i > start; i -= 3)
		{
			result = result.Insert(i, " ");
		}
		return result;
	}
}
