/*
 * Accepts only ASCII digits for a TextMeshPro input field and builds a "(ddd) ddd-dddd" layout as
 * digits arrive. Validate steps i from 0 to the current length. Only the case whose i equals the
 * old length appends the digit, along with any parenthesis, space or hyphen. Every case also sets
 * the caret, so the last case to run decides pos. Non-digits return char 0 and leave text and pos
 * untouched.
 */
using UnityEngine;
using TMPro;

namespace TMPro
{

    [System.Serializable]
    public class TMP_PhoneNumberValidator : TMP_InputValidator
    {

        // Custom text input validation function
        public override char Validate(ref string text, ref int pos, char ch)
        {
            // Logs on every call, including calls for rejected characters.
            Debug.Log("Trying to validate...");
            // Check for valid characters and if found, insert them to the text
            if (ch >= 0x30 && ch <= 0x39)
            {
                // Get the length of the string before the new character (if any) is added
                int length = text.Length;

                // For length 14 or more, no case matches the final i, so case 13 leaves pos at 14
                // and the text is not changed.
                for (int i = 0; i < length + 1; i++)
                {
                    switch (i)
                    {
                        // Empty text plus '5' gives "(5" with pos 2.
                        case 0:
                            // For position 0, entering a digit opens the parenthesis
                            if (i == length)
                                text = "(" + ch;

                            // The caret position is always set, whether or not the text changed
                            pos = 2;
                            break;
                        case 1:
                            if (i == length)
                                text = text + ch;
                            pos = 2;
                            break;
                        case 2:
                            if (i == length)
                                text = text + ch;
                            pos = 3;
                            break;
                        // For example, "(12" plus '3' becomes "(123) " with the caret at 6, past
                        // the added space.
                        case 3:
                            if (i == length)
                                text = text + ch + ") ";

                            pos = 6;
                            break;

                        // This covers text that ends right after the third digit, for example
                        // "(123" plus '4' becomes "(123) 4" with pos 7.
                        case 4:
                            if (i == length)
                                text = text + ") " + ch;

                            pos = 7;
                            break;

                        // This covers text ending at ")", so "(123)" plus '4' becomes "(123) 4".
                        case 5:
                            if (i == length)
                                text = text + " " + ch;
                            pos = 7;
                            break;

                        case 6:
                            if (i == length)
                                text = text + ch;
                            pos = 7;
                            break;
                        case 7:
                            if (i == length)
                                text = text + ch;
                            pos = 8;
                            break;
                        // "(123) 45" plus '6' becomes "(123) 456-" with pos 10, past the hyphen.
                        case 8:
                            if (i == length)
                                text = text + ch + "-";
                            pos = 10;
                            break;
                        // "(123) 456" without a hyphen plus '7' becomes "(123) 456-7".
                        case 9:
                            if (i == length)
                                text = text + "-" + ch;
                            pos = 11;
                            break;
                        case 10:
                            if (i == length)
                                text = text + ch;
                            pos = 11;
                            break;
                        case 11:
                            if (i == length)
                                text = text + ch;

                            pos = 12;
                            break;
                        case 12:
                            if (i == length)
                                text = text + ch;
                            pos = 13;
                            break;
                        // Appending at length 13 completes the 14-character number, with the caret
                        // at its end.
                        case 13:
                            if (i == length)
                                text = text + ch;
                            pos = 14;
                            break;
                    }
                }

                return ch;
            }
            else
            {
                return (char)0;
            }
        }
    }
}
