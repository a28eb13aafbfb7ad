/*
 * Formats digits typed into a TextMesh Pro input as a phone number such as (512) 345-6789, adding
 * the brackets, space and hyphen itself. Validate picks a case from the current text length,
 * appends the new digit plus any separators, and sets the caret to the end of the result while the
 * text is shorter than 14 characters.
 */
using System;
using UnityEngine;

namespace TMPro
{
	/// <summary>
	/// Allows only Digits from 0 to 9 to be entered.
	/// </summary>
	[Serializable]
	public class TMP_PhoneNumberValidator : TMP_InputValidator
	{	
		public override char Validate(ref string text, ref int pos, char ch)
		{
            Debug.Log("Trying to validate...");

            // Non-digits are rejected by returning the null character, which leaves text and pos
            // unchanged.
            if (ch < '0' || ch > '9')
                return (char)0;
            
            // The length is read once before any change, so appending inside the loop does not
            // lengthen it.
            int endOfText = text.Length;
            
            // Every case up to endOfText runs, but only the one equal to endOfText changes text,
            // so pos ends at that case's value; at 14 or more characters no case matches the last
            // i, text stays the same and pos stays at 14 from case 13.
            for (int i = 0; i < endOfText + 1; i++)
            {
                switch (i)
                {
                    //Add a (
                    case 0:
                        if (i == endOfText)
                            text = "(" + ch;
                        pos = 2;
                        break;
                    //Add a number
                    case 1:
                        if (i == endOfText)
                            text += ch;
                        pos = 2;
                        break;
                    //Add another number
                    case 2:
                        if (i == endOfText)
                            text += ch;
                        pos = 3;
                        break;
                    //Add a )
                    case 3:
                        // Example: "(51" of length 3 plus 2 becomes "(512) " of length 6, so the
                        // next digit goes through case 6.
                        if (i == endOfText)
                            text += ch + ") ";
                        pos = 6;
                        break;
                    //Add a ) and a space
                    case 4:
                        // Cases 1, 4, 5 and 9 run only when the text was left at those lengths;
                        // for example, "(512" plus 3 becomes "(512) 3".
                        if (i == endOfText)
                            text += ") " + ch;
                        pos = 7;
                        break;
                    //Add a space
                    case 5:
                        if (i == endOfText)
                            text += " " + ch;
                        pos = 7;
                        break;
                    //After space
                    case 6:
                        if (i == endOfText)
                            text += ch;
                        pos = 7;
                        break;
                    //Add a number
                    case 7:
                        if (i == endOfText)
                            text += ch;
                        pos = 8;
                        break;
                    //Add a number and a -
                    case 8:
                        if (i == endOfText)
                            text += ch + "-";
                        pos = 10;
                        break;
                    //Add a -
                    case 9:
                        if (i == endOfText)
                            text += "-" + ch;
                        pos = 11;
                        break;
                    //Add ch after -
                    case 10:
                        if (i == endOfText)
                            text += ch;
                        pos = 11;
                        break;
                    //add ch after second number
                    case 11:
                        if (i == endOfText)
                            text += ch;
                        pos = 12;
                        break;
                    //add ch after third
                    case 12:
                        if (i == endOfText)
                            text += ch;
                        pos = 13;
                        break;
                    //add last ch
                    case 13:
                        if (i == endOfText)
                            text += ch;
                        pos = 14;
                        break;
                }
            }
            return ch;
		}
	}
}
