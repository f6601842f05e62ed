/*
 * Text helpers: ClampMailto shortens a string to at most 255 characters. EscapeNonAlphaNumChars
 * percent-encodes every character outside ASCII letters and digits.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

public class TextFormatter {

    public static string ClampMailto(string value)
    {
        if (value.Length <= 255)
            return value;
        // Logs the full length before cutting; a 300-character string keeps its first 255.
        Debug.Log(value.Length+" removed.");
        return value.Remove(255);
    }

    public static string GetFormatedDescription(Descriptor description)
    {
        return EscapeNonAlphaNumChars("<b>Description<b>");
    }

    public static string EscapeNonAlphaNumChars(string toEscape)
    {
        var returnString = string.Empty;

        // The escaped pieces are built lazily and joined one after another.
        foreach (string s in EscapeEnumerator(toEscape))
            returnString += s;

        return returnString;
    }

    private static IEnumerable EscapeEnumerator(string a_s)
    {
        var chars = a_s.ToCharArray();
        var lenght = chars.Length;
        for (int i = 0; i < lenght; i++)
        {
            var ch = chars[i];

            // Every character outside ASCII letters and digits becomes "%" and two uppercase hex
            // digits for each of its UTF-8 bytes: a space gives "%20", a newline "%0A", "é" "%C3%A9".
            if (IsAlphaNumeric(ch))
                yield return char.ToString(ch);
            else
                foreach (byte b in Encoding.UTF8.GetBytes(char.ToString(ch)))
                    yield return "%" + b.ToString("X2");
        }
    }

    private static bool IsAlphaNumeric(char ch)
    {
        var intValue = (int)ch;

        // Only ASCII ranges count, so accented and other non-ASCII letters are escaped.
        return ((intValue >= 48 && intValue <= 57) ||   // 0-9
            (intValue >= 65 && intValue <= 90) ||   // A-Z
            (intValue >= 97 && intValue <= 122));   // a-z
    }
}
