/*
 * Shared base for component sub-tests. It holds a default timeout constant, a static owner
 * accessor and a helper that turns backslash escape sequences in a string into real characters.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Utilities.Configuration;
using Zentevik.EvvaVex.Private.Tests.Base.TestFramework;

namespace Zentevik.EvvaVex.Private.Tests.Base.Alpha.Component
{
    public abstract class CompXXXSubTest
    {
        public const int defaultTimeout = 5000;

        #region ReplaceEscapeChars
        /// <summary>
        /// Converts \\, \n, \r and \f into backslash, newline, carriage return and form feed, and
        /// keeps any other pair as written. For example, a\tb stays unchanged, and a trailing lone
        /// backslash is copied by the tail step.
        /// </summary>
        public static string ReplaceEscapeChars(string str)
        {
            string result = "";
            int startPos = 0;
            // search for the back slash char
            int bspos = str.IndexOf('\\');
            // The loop stops when a backslash is the last character, since it has no following
            // character to pair with.
            while (bspos != -1 && bspos + 1 < str.Length)
            {
                // copy everything so far;
                result += str.Substring(startPos,bspos - startPos);

                char repl;
                switch (str[bspos+1])
                {
                    case '\\':
                        repl = '\\';
                        break;
                    case 'n':
                        repl = '\n';
                        break;
                    case 'r':
                        repl = '\r';
                        break;
                    case 'f':
                        repl = '\f';
                        break;
                    default:
                        repl = '\0'; // invalid/do nothing
                        break;
                }

                if(repl != '\0')
                {
                    result = result + repl;
                }
                else
                {
                    result = result + "\\" + str[bspos+1];
                }
                // Skips both characters of the pair so a produced backslash is not rescanned: the
                // input \\n gives a backslash then n, not a newline.
                startPos = bspos +2; // begining of the remaining string
                bspos = str.IndexOf('\\',startPos);
            }
            if(startPos < str.Length)
            {
                result += str.Substring(startPos);
            }
            return result;
        }
        #endregion

        #region Current Owner Property
        /// <summary>
        /// Static, so one value is shared by all subclasses and read through CurrentOwner.
        /// </summary>
        private static CompXXXSubTest currentOwner;
        public static CompXXXSubTest CurrentOwner
        {
            get {return currentOwner;}
        }
        #endregion
    }
}
