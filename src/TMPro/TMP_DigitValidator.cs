using System;
using UnityEngine;

namespace TMPro
{
	/// <summary>
	/// Allows only Digits from 0 to 9 to be entered.
	/// </summary>
	[Serializable]
	public class TMP_DigitValidator : TMP_InputValidator
	{	
		public override char Validate(ref string text, ref int pos, char ch)
		{
			// A digit is always appended at the end, whatever pos is. Returning a zero char means
			// the character is not accepted.
			if (ch >= '0' && ch <= '9')
            {
                text += ch;
                pos += 1;
                return ch;
            }

            return (char)0;
		}
	}
}
