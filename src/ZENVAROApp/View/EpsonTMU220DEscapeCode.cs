/*
 * Holds printer command strings as public static fields. They are built by concatenating
 * one-character strings made from character codes, alongside text commands, separators and line
 * endings for a standard printer and for a mini thermal printer. Nothing is computed at call time:
 * each value is fixed when the class is first used.
 */
using System;

namespace ZENVAROApp.View
{
    internal class EpsonTMU220DEscapeCode
    {
        /// <summary>
        /// Each Cn is the single character whose code is n; for example, C64 is '@'. The command
        /// strings below are built by joining these.
        /// </summary>
        public static string C0 = Convert.ToChar(0).ToString();
        public static string C4 = Convert.ToChar(4).ToString();
        public static string C5 = Convert.ToChar(5).ToString();
        public static string C8 = Convert.ToChar(8).ToString();
        public static string C12 = Convert.ToChar(12).ToString();
        public static string C16 = Convert.ToChar(16).ToString();
        public static string C27 = Convert.ToChar(27).ToString();
        public static string C29 = Convert.ToChar(29).ToString();
        public static string C32 = Convert.ToChar(32).ToString();
        public static string C33 = Convert.ToChar(33).ToString();
        public static string C48 = Convert.ToChar(48).ToString();
        public static string C49 = Convert.ToChar(49).ToString();
        public static string C64 = Convert.ToChar(64).ToString();
        public static string C66 = Convert.ToChar(66).ToString();
        public static string C67 = Convert.ToChar(67).ToString();
        public static string C69 = Convert.ToChar(69).ToString();
        public static string C70 = Convert.ToChar(70).ToString();
        public static string C77 = Convert.ToChar(77).ToString();
        public static string C86 = Convert.ToChar(86).ToString();
        public static string C120 = Convert.ToChar(120).ToString();
        public static string C10 = Convert.ToChar(10).ToString();
        //Printer Commands
        public static string strInitializePrinter = C27 + C64;
        /// <summary>
        /// Static initializers run top to bottom, so command fields like this one must stay below
        /// the Cn fields they use. If one were moved above a Cn it uses, that Cn would still be
        /// null, and because concatenating null yields an empty string, the command would silently
        /// lose that character.
        /// </summary>
        public static string strCharacterFont = C27 + C77 + C48;
        public static string strPageHeight = C27 + C67 + C32;
        public static string strFormFeed = C12;
        public static string lineFeed = C10;
        public static string strEmphasizedModeOn = C27 + C69 + C8;
        public static string strEmphasizedModeOff = C27 + C70 + C0;
        public static string strDoubleWidthOn = C27 + C33 + C32;
        public static string strDoubleWidthOff = C27 + C33 + C0;
        public static string strDoubleHeightOn = C27 + C33 + C16;
        /// <summary>
        /// This is built from the same three characters as strDoubleWidthOff, so both Off fields
        /// hold an identical string.
        /// </summary>
        public static string strDoubleHeightOff = C27 + C33 + C0;
        public static string fontlarger = "! U1 SETLP 5 0 24 ";
        public static string fontsmaller = "! U1 SETLP 7 0 24";
        public static string fontBoldOn = "! U1 SETBOLD 1";
        public static string fontBoldOff = "! U1 SETBOLD 0";
        /// <summary>
        /// lineBreak is a carriage return only, while mtLineBreak below is a line feed, so text
        /// built for the two printer kinds ends its lines differently.
        /// </summary>
        public static string lineBreak = "\r";
        public static string strSeparator = "----------------------------------------------";
        public static string strPageBreak = "==============================================";

        public static string GS = Convert.ToString((char)29);
        public static string ESC = Convert.ToString((char)27);
        /// <summary>
        /// Appending '\x01' to a string adds that character itself, not the text "1". The first two
        /// characters equal strInitializePrinter, because ESC matches C27 and "@" matches C64.
        /// </summary>
        public static string COMMAND = ESC + "@" + GS + "V" + '\x01';

        //For Mini Thermal Printer
        public static string mtStrCharacterFont = C27 + C77 + C49;
        public static string mtFontlarger = "";
        public static string mtFontsmaller = "";
        public static string mtLineBreak = "\n";
        public static string mtStrPageBreak = "========================================";
        public static string mtStrSeparator = "----------------------------------------";
    }
}
